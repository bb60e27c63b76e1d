/*
 * Turns double-coin and shield pickups into effects on the player. Two on/off flags are read from
 * PlayerPrefs when the component is created. On enable, instance handlers are added to four static
 * events, and each event's delegate is stored in a FiniteStateMachine under "DoubleCoinKay" or
 * "ShieldKay"; on disable both steps are undone. ItemStaticJudge is the entry point: it first
 * forces a state closed when its flag is off, then looks up and invokes the open or close handler
 * for the given key. The double-coin state lasts until it is changed, while a shield is cleared
 * after its first use.
 */
using System;
using UnityEngine;

/// <summary>
/// 道具管理器
/// </summary>
public class ItemManager : MonoBehaviour
{
    public enum DoubleGoldCoinType
    {
        CloseDoubleGoldCoin,
        DoubleGoldCoin
    }

    public enum ShieldType
    {
        CloseShield,
        Shield
    }

    private PlayerState _playerState;
    private PlayerAnimation _playerAnimation;
    private PlayerFX _PlayerFX;
    private PlayerSFX _playerSFX;
    public static ItemManager instance;

    /// <summary>
    /// 道具的倍数
    /// </summary>
    public int GoldCoinMultiple;
    //-------------------------------------------道具开关判定----------------------------------------------------//
    //是否开启道具开关判定
    public bool ItemSwitchTag1 = GloableToolClass.GetDataInfo_string("ItemSwitchTag1") == "1" ? true : false;
    //是否开启道具开关判定
    public bool ItemSwitchTag2 = GloableToolClass.GetDataInfo_string("ItemSwitchTag2") == "1" ? true : false;

    public static bool mEnumValueIndex;

    /// <summary>
    /// Maps each item key to its open and close handlers; it is built in Awake so it exists before
    /// OnEnable registers into it.
    /// </summary>
    FiniteStateMachine m_State;

    /// <summary>
    /// These events are static, so the handlers of every enabled ItemManager share one invocation
    /// list.
    /// </summary>
    public static event Action<int> OnPropsLogicDoubleCoin;
    /// <summary>
    /// 是否开启圣盾
    /// </summary>
    public static event Action<int> OnPropsLogicShield;
    public static event Action OnPropsLogicCloseDoubleCoin;
    public static event Action OnPropsLogicCloseShield;

    /// <summary>
    /// 双倍金币信息
    /// </summary>
    public DoubleGoldCoinType mDoubleGoldCoinType { get; set; }

    /// <summary>
    /// 护盾信息
    /// </summary>
    public ShieldType mShieldType { get; set; }

    void Awake()
    {
        instance = this;
        _playerState = GetComponent<PlayerState>();
        _playerAnimation = GetComponent<PlayerAnimation>();
        _PlayerFX = GetComponent<PlayerFX>();
        _playerSFX = GetComponent<PlayerSFX>();
        m_State = new FiniteStateMachine();
    }

    void OnEnable()
    {
        OnPropsLogicDoubleCoin += DoubleGoldCoin;
        OnPropsLogicShield += Shield;
        OnPropsLogicCloseDoubleCoin += CloseDoubleGoldCoin;
        OnPropsLogicCloseShield += CloseShield;

        // This runs after the += lines because delegates are immutable values: the machine keeps
        // the invocation list as it is at this moment. Registering first would store null or miss
        // this instance's handler, and later subscriptions never reach the stored copy.
        m_State.Register("ShieldKay", OnPropsLogicShield);
        m_State.Register("DoubleCoinKay", OnPropsLogicDoubleCoin);
        m_State.CloseFunctionRegister("ShieldKay", OnPropsLogicCloseShield);
        m_State.CloseFunctionRegister("DoubleCoinKay", OnPropsLogicCloseDoubleCoin);
    }

    void OnDisable()
    {
        OnPropsLogicDoubleCoin -= DoubleGoldCoin;
        OnPropsLogicShield -= Shield;
        OnPropsLogicCloseDoubleCoin -= CloseDoubleGoldCoin;
        OnPropsLogicCloseShield -= CloseShield;

        // Removing the keys here lets the next OnEnable register again; Dictionary.Add in Register
        // throws on a key that is still present.
        m_State.Remove("ShieldKay");
        m_State.Remove("DoubleCoinKay");
        m_State.CloseRemove("ShieldKay");
        m_State.CloseRemove("DoubleCoinKay");
    }

    /// <summary>
    /// On-screen buttons that switch the shield or double-coin state on; the change takes effect at
    /// the next ItemStaticJudge call for that key.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 200, 90, 80), "开启Shield"))
        {
            mShieldType = ShieldType.Shield;
        }

        if (GUI.Button(new Rect(0, 290, 90, 80), "开启DouGold"))
        {
            mDoubleGoldCoinType = DoubleGoldCoinType.DoubleGoldCoin;
        }
    }

    /// <summary>
    /// 道具触发逻辑
    /// </summary>
    /// <param name="ItemKey"></param>
    public void ItemStaticJudge(string ItemKey)
    {
        //调用---------开关道具判定函数--------//
        SetItemSwitchTagJudge();
        // Example: in the DoubleGoldCoin state with the flag on and GoldCoinMultiple 2, each call
        // adds 2 to blueStoneCount; in the closed state it adds 1. A key matching neither item
        // does nothing.
        if (mDoubleGoldCoinType == DoubleGoldCoinType.DoubleGoldCoin && ItemKey == "DoubleCoinKay" && ItemSwitchTag1 == true)
        {
            m_State.GetStateFunction(ItemKey)(GoldCoinMultiple);
        }
        else if (mDoubleGoldCoinType == DoubleGoldCoinType.CloseDoubleGoldCoin && ItemKey == "DoubleCoinKay")
        {
            m_State.GetCloseStateFunction(ItemKey)();
        }

        if (mShieldType == ShieldType.Shield && ItemKey == "ShieldKay" && ItemSwitchTag2 == true)
        {
            m_State.GetStateFunction(ItemKey)(GoldCoinMultiple);
        }
        else if (mShieldType == ShieldType.CloseShield && ItemKey == "ShieldKay")
        {
            m_State.GetCloseStateFunction(ItemKey)();
        }
    }


    //------------------开关判定------------------
    public void SetItemSwitchTagJudge()
    {
        // This only ever moves a state to closed; a flag that is on leaves the current state as it
        // is, so opening an item still needs mShieldType or mDoubleGoldCoinType to be set
        // elsewhere.
        if (ItemSwitchTag1 == false)
        {
            mDoubleGoldCoinType = DoubleGoldCoinType.CloseDoubleGoldCoin;
        }
        if (ItemSwitchTag2 == false)
        {
            mShieldType = ShieldType.CloseShield;
        }
    }

    /// <summary>
    /// 双倍金币
    /// </summary>
    /// <param name="multiple"></param>
    void DoubleGoldCoin(int multiple)
    {
        // A multiple of zero or less adds nothing, not even the single coin that the closed path
        // gives.
        if (multiple <= 0)
        {
            return;
        }
        GameManager.Instance.blueStoneCount += multiple;
    }

    void CloseDoubleGoldCoin()
    {
        GameManager.Instance.blueStoneCount += 1;
    }
    /// <summary>
    /// 保护
    /// </summary>
    /// <param name="Count"></param>
    public void Shield(int Count)
    {
        Logger.Log("普通死亡");
        // Dropping back to CloseShield makes the shield single-use: the next ShieldKay call takes
        // the close branch.
        mShieldType = ShieldType.CloseShield;
    }


    /// <summary>
    /// 普通死亡
    /// </summary>
    void CloseShield()
    {
        mShieldType = ShieldType.CloseShield;
    }
}
