/*
 * Shows a banner by setting its sprite and label text, then restarting its tween.
 */
using UnityEngine;
using System;

public class Game_08_TopBar : MonoBehaviour 
{
	public UITweener Tw;
	public UISprite Im;
	public UILabel Label;
    public void Open(string ImNameAndText)
    {
        // The single-string form is "sprite^text". For example, "ui_004_00^123456" gives the
        // sprite ui_004_00 and the text 123456. The string needs at least one '^'.
        string[] _String = ImNameAndText.Split('^');
        Open(_String[0], _String[1]);
    }

    public void Open(string ImName,string Text)
	{
		Im.spriteName = ImName;
		Label.text = Text;
		// Resetting first makes the banner replay from the start, even if the previous run has not
		// finished.
		Tw.ResetToBeginning ();
		Tw.PlayForward ();
	}

	[ContextMenu ("Text")]
	void Test()
	{
		Open ("ui_004_00","123456");
	}
}
