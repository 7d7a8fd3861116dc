/*
 * Issues integer ids, reusing returned ones first and otherwise taking them from a pool that is
 * refilled with m_gen_grow consecutive values past m_gen_id. The counter, the returned-id list and
 * the pool can be written to a Lidgren message and read back in that order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class gen_id
{
	/// <summary>
	/// Highest value ever added to the pool. Starting at -1 makes the first refill begin at 0.
	/// </summary>
	public int m_gen_id = -1;
	public int m_gen_grow = 5;
	public List<int> m_lst_gen_id = new List<int>();
	public List<int> m_lst_empty_id = new List<int>();

	public gen_id()
	{

	}

	public int get_id()
	{
		int ret_id = -1;

		// Returned ids are taken first, from the front, so the id returned earliest is reissued
		// first.
		if (m_lst_empty_id.Count > 0)
		{
			ret_id = m_lst_empty_id[0];
			m_lst_empty_id.Remove(ret_id);

			return ret_id;
		}
		
		// A refill only happens when the pool is empty. With the defaults, the first call moves
		// m_gen_id from -1 to 4, fills the pool with 0..4, hands out 0 and leaves 1..4.
		if( m_lst_gen_id.Count == 0 )
		{
			for (int ii = 0; ii < m_gen_grow; ii++)
			{
				m_gen_id++;
				m_lst_gen_id.Add(m_gen_id);
			}
		}
		
		ret_id = m_lst_gen_id[0];
		m_lst_gen_id.Remove(ret_id);

		return ret_id;
	}

	public void return_id( int p_id)
	{
		// Returning the same id twice records it only once, so the free list cannot give it out
		// twice.
		if (!m_lst_empty_id.Contains(p_id))
		{
			m_lst_empty_id.Add(p_id);
		}
	}

	public void clear_id()
	{
		m_gen_id = -1;
		m_lst_empty_id.Clear();
		m_lst_gen_id.Clear();
	}

	public void write_gen_id( Lidgren.Network.NetOutgoingMessage _ostrm)
	{
		_ostrm.Write(m_gen_id);
		
		_ostrm.Write(m_lst_empty_id.Count);
		for (int ii = 0; ii < m_lst_empty_id.Count; ii++)
		{
			int temp_empty_id = m_lst_empty_id[ii];
			
			_ostrm.Write(temp_empty_id);
		}
		
		_ostrm.Write(m_lst_gen_id.Count);
		for (int ii = 0; ii < m_lst_gen_id.Count; ii++)
		{
			int temp_gen_id = m_lst_gen_id[ii];
			
			_ostrm.Write(temp_gen_id);
		}
	}

	/// <summary>
	/// clear_id runs first so nothing from the old state mixes with the read values. Any id below 0
	/// or above the read counter is dropped, as is any duplicate. The read order must match
	/// write_gen_id.
	/// </summary>
	public void read_gen_id( Lidgren.Network.NetIncomingMessage _im )
	{
		clear_id();
		
		m_gen_id = _im.ReadInt32();
		
		int cnt = _im.ReadInt32();
		for (int ii = 0; ii < cnt; ii++)
		{
			int temp = _im.ReadInt32();
			if (temp < 0)
				continue;

			if (temp > m_gen_id)
				continue;
			
			if( !m_lst_empty_id.Contains( temp))
			{
				m_lst_empty_id.Add( temp);
			}
		}

		cnt = _im.ReadInt32();
		for (int ii = 0; ii < cnt; ii++)
		{
			int temp = _im.ReadInt32();
			if (temp < 0)
				continue;
			
			if (temp > m_gen_id)
				continue;
			
			if( !m_lst_gen_id.Contains( temp))
			{
				m_lst_gen_id.Add( temp);
			}
		}
	}
}
