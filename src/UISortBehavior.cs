/*
 * Each LateUpdate sets every material on this renderer to draw just after a chosen NGUI widget's
 * draw call; for example, a draw call queue of 3000 with _queue 1 gives 3001.
 */
using System;
using UnityEngine;

public class UISortBehavior : MonoBehaviour
{
	public UIWidget widgetInFrontOfMe;

	[NonSerialized]
	private Renderer m_renderer;
	public int _queue = 1;
	
	void Awake ()
	{
		m_renderer = gameObject.GetComponent<Renderer>();
	}

	void LateUpdate ()
	{
		if (m_renderer == null) 
		{
			return;
		}

		if (widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null)
		{
			int t_value = widgetInFrontOfMe.drawCall.renderQueue + _queue;
			foreach (Material _m in m_renderer.materials) 
			{
				_m.renderQueue = t_value;
			}
		}
	}
}
