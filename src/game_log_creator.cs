using Lidgren.Network;

/// <summary>
/// Reads the kind byte that game_log.write sends first and makes the record of that kind; its read
/// takes the rest. e_ccu is counted by custom_service.ccu_status, which is no game_log, so it and
/// any unknown kind give null, and the reader skips the entry.
/// </summary>
public static class game_log_creator
{
	public static game_log create(NetIncomingMessage _im)
	{
		switch ((e_game_log)_im.ReadByte())
		{
			case e_game_log.e_shop:			return new shop_log();
			case e_game_log.e_cash_item:	return new cash_item_log();
			case e_game_log.e_item_consume:	return new item_consume_log();
			case e_game_log.e_item_equip:	return new item_equip_log();
			case e_game_log.e_strength:		return new strength_log();
			case e_game_log.e_stamina:		return new stamina_log();
			case e_game_log.e_dungeon:		return new dungeon_log();
			case e_game_log.e_skill:		return new skill_log();
			case e_game_log.e_quest:		return new quest_log();
			case e_game_log.e_level_up:		return new level_up_log();
			case e_game_log.e_wave:			return new wave_log();
			case e_game_log.e_cash_shop:	return new cash_shop_log();
			case e_game_log.e_cheat:		return new cheat_log();
		}
		return null;
	}
}
