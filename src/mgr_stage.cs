using UnityEngine;

/// <summary>
/// Holds only the static reference; the last Awake wins.
/// </summary>
public class mgr_stage : MonoBehaviour
{
	static mgr_stage m_singleton = null;
	public static mgr_stage singleton { get { return m_singleton; } }

	void OnDestroy()
	{
	}
	
	// Use this for initialization
	void Awake()
	{
		m_singleton = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
