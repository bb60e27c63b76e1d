using UnityEngine;

/// <summary>
/// 关卡游戏窗口
/// </summary>
public class GateGroundPanel : BaseDialog
{
    // Use this for initialization
    void Start()
    {
        
    }

	
}
