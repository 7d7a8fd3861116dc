// Stand-in for Ultimate Mobile's UM_PlayerTemplate: the signed-in game service player.
public class UM_PlayerTemplate
{
	public string PlayerId;
}
