// Stand-in for NGUI's UISlider: a progress bar that can be dragged; sliderValue is its old name
// for value.
public class UISlider : UIProgressBar
{
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
