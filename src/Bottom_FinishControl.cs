using System.Collections.Generic;
using UnityEngine;
using ZENVOVIA;

public class Bottom_FinishControl : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}

	/// <summary>
	/// A boss weak point touching the bottom marks the boss dead. Any enemy or weak point that gets
	/// here counts as a kill, gives its reward and is removed from the live list.
	/// </summary>
	void OnTriggerEnter2D( Collider2D other )
	{
		if( other.tag == "boss_weak" )
		{
			mgr_ingame.singleton._b_boss_dead = true;
		}
		if( other.tag == "enermy" || other.tag == "boss_weak" )
		{
			mgr_ingame.singleton._kill_mob_count++;
			// A boss weak point is a child of the boss, which carries the EnermyControl.
			EnermyControl ec = ( other.tag == "boss_weak" ? other.transform.parent : other.transform ).GetComponent<EnermyControl>();
			mgr_gui.singleton.request_reward_up( ec._if_enermy );
			mgr_ingame.singleton._list_enermy.Remove(ec);
			Destroy( other.gameObject );
		}
	}
}
