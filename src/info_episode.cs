/// <summary>
/// An episode dungeon: its quest and the quest that must be cleared before it (0 = none).
/// </summary>
public class info_episode
{
	public int info_quest_id;
	public int info_request_quest;
}
