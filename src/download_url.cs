/*
 * Fetches the text at url once when the component starts and shows it in the m_content label if
 * the response text is not empty; an empty url skips the request.
 */
using UnityEngine;
using System.Collections;

public class download_url : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start()
	{
		if(string.IsNullOrEmpty(url))
		{
			yield break;
		}
		
		WWW www = new WWW(url);
		yield return www;
		
		Debug.Log("-------------------------download_url");
		
		if(!string.IsNullOrEmpty(www.text))
		{
			if(null != m_content)
				m_content.text = www.text;
		}
		
		www.Dispose();
	}
	
	void OnDestroy()
	{
		
	}
	
	public  UILabel		m_content;
	public string url = "http://m.game-portal.example/link/fighting/beta/pds/down.php";

}
