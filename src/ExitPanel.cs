/*
 * Exit dialog whose two buttons only log their clicks through Logger.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 退出窗口
/// </summary>
public class ExitPanel : BaseDialog
{

    #region - private methods -

    void Start()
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

    #endregion

}
