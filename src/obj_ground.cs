using UnityEngine;

public class obj_ground : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
	}
	
	// Update is called once per frame
	void Update()
    {
		
	}

    /// <summary>
    /// Logs each press state change; p_val is true on press and false on release.
    /// </summary>
    public void OnPress(bool p_val)
    {
        Debug.Log("OnPress" + p_val);
    }
}
