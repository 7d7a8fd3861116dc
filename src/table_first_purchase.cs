/*
 * Loads first-purchase offer records from a binary game_data asset into a dictionary keyed by
 * info_id and exposes them through a static singleton assigned in Awake. While loading, it also
 * remembers the record whose type is ACCOUNT and the one whose type is DAY in two shortcut fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_first_purchase
public class table_first_purchase : MonoBehaviour
{
	/// <summary>
	/// Set only by load_data; if several records have the ACCOUNT type, the last one read is kept,
	/// and the same holds for DAY in the next field.
	/// </summary>
	public info_first_purchase _info_account_first_purchase;
	public info_first_purchase _info_day_first_purchase;
	public Dictionary<int, info_first_purchase> _dic_first_purchase = new Dictionary<int, info_first_purchase>();
	public void save_data(string p_path)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(p_path, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			// Only the dictionary is written; the two shortcut fields are rebuilt from each
			// record's _type when the data is loaded.
			writer.Write(_dic_first_purchase.Count);
			foreach (info_first_purchase first_purchase in _dic_first_purchase.Values)
			{
				first_purchase.write_file(writer);
			}
		}
		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(ta.bytes);
		int count = 0;
		using (BinaryReader reader = new BinaryReader(stream))
		{
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_first_purchase first_purchase = new info_first_purchase();
				first_purchase.read_file(reader);
				// Add throws on a repeated info_id, which stops the load partway through with
				// earlier records already stored.
				_dic_first_purchase.Add(first_purchase.info_id, first_purchase);
				if (first_purchase._type == ZENVOVIA.e_first_purchase_type.ACCOUNT)
					_info_account_first_purchase = first_purchase;
				else if (first_purchase._type == ZENVOVIA.e_first_purchase_type.DAY)
					_info_day_first_purchase = first_purchase;

			}
		}
		stream.Close();
	}


	public void Awake()
	{
		m_singleton = this;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}


	public info_first_purchase find_data(int p_index)
	{
		if (_dic_first_purchase.ContainsKey(p_index))
			return _dic_first_purchase[p_index];
		return null;
	}

	public static table_first_purchase singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_first_purchase m_singleton = null;
};
#endregion
