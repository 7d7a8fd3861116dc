/*
 * Holds arrow prefab references and private state; its Start and Update bodies are empty.
 */
using UnityEngine;
using ZENVOVIA;

public class BaseCharacterController : MonoBehaviour
{ 
	public GameObject[] _list_pf_arrow = null;
	private int _hp = 0;
	private bool _b_attack = false;

	void Start()
	{
	}

	void Update()
	{
	}

}
