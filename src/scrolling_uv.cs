/*
 * Scrolls a texture offset on one material of this renderer from update_scroll, a coroutine that
 * other code must start; Start only disables the component.
 */
using UnityEngine;
using System.Collections;


public class scrolling_uv : MonoBehaviour {
	
	//paramaters//
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	
	//local/accessed vars//
	Vector2 uvOffset = Vector2.zero;
	// Use this for initialization
	void Start () {
		enabled = false;
	
	}
	public IEnumerator update_scroll()
	{
		float lastTime = Time.time;
		while (true)
		{
			float now = Time.time;
			// The offset grows by rate times real elapsed time, so with rate (1,0) it gains about
			// 0.1 in x per 0.1 s tick regardless of frame rate.
			uvOffset += ( uvAnimationRate * ( now - lastTime ) );
			lastTime = now;
            if ( GetComponent<Renderer>().enabled )
            {
                GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
            }
			yield return new WaitForSeconds(0.1f);
		}
		

	}
}
