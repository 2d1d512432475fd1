/*
 * Every frame, shows the scroll bar's value scaled to MaxLevel in the amount label.
 */
using UnityEngine;

public class UiMenuSlider : MonoBehaviour {

    public UILabel Title;
    public UILabel LeftButtonTitle;
    public UILabel RightButtonTitle;
    public UIScrollBar ScrollBar;
    public UILabel AmountLabel;
    public int MaxLevel = 100;

    void Start () 
    {
    }
	
	void Update () 
	{
        // The result is truncated: a value of 0.555 shows "55 / 100".
        AmountLabel.text = ((int)(ScrollBar.value * MaxLevel)).ToString() + " / " + MaxLevel.ToString();
	}
}
