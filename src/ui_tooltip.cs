/*
 * Shows this component's content through NGUI's UITooltip when it is selected, and hides the
 * tooltip when it is deselected.
 */
using UnityEngine;

public class ui_tooltip : MonoBehaviour {

	public string content;

	void Awake () {
	
	}
	void Start () {
	
	}
	public void SetContent(string str)
	{
		content = str;
	}

	void Update () {
	
	}
	void OnSelect(bool show)
	{
		if(show)
		{
			UITooltip.ShowText(this.content);
		}else
		{
			// Passing null clears the shared tooltip.
			UITooltip.ShowText(null);
		}
	}
}
