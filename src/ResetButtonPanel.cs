/*
 * Dialog panel whose two click handlers, X and Y, only write a log message.
 */
using UnityEngine;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;

public class ResetButtonPanel : BaseDialog
{
	void Start ()
    {
	
	}

    public void OnClickX()
    {
        Logger.Log("OnClickX");
    }

    public void OnClickY()
    {
        Logger.Log("OnClickY");
    }
}
