/*
 * Dialog panel using BaseDialog's fade-in and fade-out behaviour, adding nothing.
 */
using UnityEngine;

public class AboutGamePanel : BaseDialog {
	private void Start ()
	{
		
	}
}
