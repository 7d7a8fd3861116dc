/// <summary>
/// _e_none is 0, the default value; six materials follow at 1 to 6.
/// </summary>
public enum e_obj_material
{
	_e_none,
	_e_soil,
	_e_wood,
	_e_iron,
	_e_water,
	_e_fire,
	_e_ston
}
