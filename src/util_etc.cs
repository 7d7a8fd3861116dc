/// <summary>
/// Names of small shared icons.
/// </summary>
public static class util_etc
{
	/// <summary>
	/// The sprite of a grade's star icon: g and the grade, so its second character is the star
	/// count, e.g. g3 for three stars.
	/// </summary>
	public static string get_icon_grade(int p_grade)
	{
		return "g" + p_grade;
	}
}
