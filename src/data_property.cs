/// <summary>
/// The level and class a team button shows for a player slot (the same meaning as obj_property's
/// fields of these names).
/// </summary>
public class data_property
{
	public int			m_level		= 1;
	public e_obj_class	m_obj_class	= e_obj_class._e_none;
}
