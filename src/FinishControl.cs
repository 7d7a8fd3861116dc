/*
 * Enemies entering this trigger count as both killed and missed, leave mgr_ingame's enemy list and
 * are destroyed without harming the hero; other colliders are ignored.
 */
using UnityEngine;

public class FinishControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
  private  void OnTriggerEnter2D(Collider2D other)
    {
        if ( other.tag == "enermy")
        {
            mgr_ingame.singleton._kill_mob_count++;
            mgr_ingame.singleton._mis_mob_count++;
            EnermyControl _control = other.gameObject.GetComponent<EnermyControl>();
            mgr_ingame.singleton._list_enermy.Remove(_control);
            Destroy(other.gameObject);
        }
    }
}
