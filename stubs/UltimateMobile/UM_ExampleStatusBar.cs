// Stand-in for Ultimate Mobile's example status bar: keeps the last status text (nothing is drawn).
public class UM_ExampleStatusBar
{
	public static string text;
}
