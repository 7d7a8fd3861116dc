using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues save messages (request_update) and pushes the queue out in order (try_push). No save
/// server is named anywhere, so a push hands each message to the log.
/// </summary>
public class mgr_save
{
	static mgr_save m_singleton = new mgr_save();
	public static mgr_save singleton { get { return m_singleton; } }

	Queue<string> _queue_update = new Queue<string>();

	public void request_update(string p_message)
	{
		_queue_update.Enqueue(p_message);
	}

	public void try_push()
	{
		while (0 < _queue_update.Count)
		{
			Debug.Log("mgr_save push : " + _queue_update.Dequeue());
		}
	}
}
