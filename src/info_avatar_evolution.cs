/*
 * Holds one avatar evolution row, stored as five ints, then the five entries of info_res, then
 * info_desc_id, and read back in that same order. Because info_res is fixed at five entries, each
 * record is 44 bytes.
 */
using UnityEngine;
using System.IO;

public class info_avatar_evolution {
	public int info_id;
	public int info_avatar_id;
	public int info_target_avatar_id;
	public int info_group;

	public int info_evolution_price;
	public int[] info_res = new int[5];
	public int info_desc_id;
	
	public void write_file(BinaryWriter p_writer) {
		p_writer.Write(info_id);
		p_writer.Write(info_avatar_id);
		p_writer.Write(info_target_avatar_id);
		p_writer.Write(info_group);
		p_writer.Write(info_evolution_price);

		for(int i=0; i<info_res.Length; i++) {
			p_writer.Write(info_res[i]);
		}

		p_writer.Write(info_desc_id);
	}
	
	public void read_file(BinaryReader p_reader) {
		info_id = p_reader.ReadInt32();
		info_avatar_id = p_reader.ReadInt32();
		info_target_avatar_id = p_reader.ReadInt32();
		info_group = p_reader.ReadInt32();
		info_evolution_price = p_reader.ReadInt32();

		for(int i=0; i<info_res.Length; i++) {
			info_res[i] = 0;
		}
		
		for(int i=0; i<info_res.Length; i++) {
			info_res[i] = p_reader.ReadInt32();
		}

		info_desc_id = p_reader.ReadInt32();
	}
}
