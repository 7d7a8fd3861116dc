using UnityEngine;
using FenteRio;

public class ui_skill_row_container : ui_unit_row_container 
{
	
	public st_skill _skill;
	public ui_unit_skill _unit_skill;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// The skill is stored before base.InitUnit runs. p_code is the row index passed from
	/// CreateUnit.
	/// </summary>
	public void InitUnit(int p_code, st_skill p_skill)
	{
		_skill = p_skill;
		base.InitUnit (p_code);
	}
}
