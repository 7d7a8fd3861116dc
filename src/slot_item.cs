/*
 * Base for slot entries that keep a cooldown state, with virtual hooks for per-frame work and
 * Lidgren message streams. Here every hook does nothing or returns false or 0. reset marks the
 * slot ready, and restart_cool clears both flags and zeroes _t_process.
 */
using Lidgren.Network;
using UnityEngine;

public class slot_item
{
	public slot_item()
	{
		this._e_type = e_slot_item._e_invalid;
	}

	public void reset()
	{
		this._b_enable = true;
		this._b_finish_cool = true;
		this._t_process = 0f;
	}

	public void restart_cool()
	{
		this._b_enable = false;
		this._b_finish_cool = false;
		this._t_process = 0f;
	}

	/// <summary>
	/// Reads only _b_finish_cool. _b_enable changes alongside it in reset and restart_cool but is
	/// not checked here.
	/// </summary>
	public virtual bool is_enable()
	{
		return this._b_finish_cool;
	}

	public virtual float get_cool_rate()
	{
		return 0f;
	}

	public virtual float get_cool_time()
	{
		return 0f;
	}

	public virtual void process()
	{
	}

	public virtual bool load(NetIncomingMessage _im)
	{
		return false;
	}

	public virtual bool get_create_stream(NetOutgoingMessage _om)
	{
		return false;
	}

	public virtual bool get_update_stream(NetOutgoingMessage _om)
	{
		return false;
	}

	public virtual void read(NetIncomingMessage _im)
	{
	}

	public virtual void write(NetOutgoingMessage _om)
	{
	}

	public e_slot_item _e_type;

	public float _t_process;

	public bool _b_finish_cool = true;

	public bool _b_enable = true;
}
