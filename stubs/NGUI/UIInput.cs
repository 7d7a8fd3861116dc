// Stand-in for NGUI's UIInput: a text field; value holds what is typed (text is its other name).
// No keyboard here: the code or a test sets the value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
