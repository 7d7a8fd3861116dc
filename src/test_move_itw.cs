/*
 * Acts as a test hook: ticking _b_test starts one iTween ping-pong move of 1 unit in x lasting 0.1
 * s, with on_compl_trigger as its completion callback.
 */
using UnityEngine;
using System.Collections;

public class test_move_itw : MonoBehaviour
{
	public bool _b_test = false;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_b_test)
		{
			Hashtable _args = iTween.Hash();
			_args.Add("oncomplete", "on_compl_trigger");
			_args.Add("oncompletetarget", gameObject);
			_args.Add("x", 1);
			_args.Add("time", 0.1);
			_args.Add("looptype", "pingpong");
			_args.Add("easetype", iTween.EaseType.linear);
			iTween.MoveBy(gameObject, _args);
			// Clearing the flag limits the effect to one tween per toggle instead of one per
			// frame.
			_b_test = false;
		}
	}
	
	void on_compl_trigger()
	{
		Debug.Log("on_compl_trigger");
	}
}
