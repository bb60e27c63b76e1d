using UnityEngine;
using UnityEngine.UI;
using System;

public class UISfxOnOffControl : UIMusicFXLanguageControl {
	/// <summary>
	/// sfx 颜色状态
	/// </summary>
	private Color colorSelf;
	/// <summary>
	/// sfx 是否开启
	/// </summary>
	private bool isEnabelSfx ;

	/// <summary>
	/// 是否开启音效事件
	/// </summary>
	public static event System.Action<bool> OnEnableSfxEvent;

	void Start() {
		//读取音效存储状态
		int SfxMute = PlayerPrefs.GetInt("MuteSfx",0);
		//音效颜色状态初始化
		colorSelf = Color.white;
		//音效状态初始化
		SfxOnOff(SfxMute);
	}

	//点击切换音效开关
	public void Click()	{
		isEnabelSfx=!isEnabelSfx;
		if (isEnabelSfx) {
			SfxOnOff(0);

		}
		else {
			SfxOnOff(1);

		}
		MainMenuSFX.Instance.PlaySFX();
	}

	/// <summary>
	/// 设置音效
	/// </summary>
	/// <param name="muteState">0 是开启 1 是关闭</param>
	void SfxOnOff(int muteState) {
		//开启音效
		if (muteState == 0) {
			isEnabelSfx=true;
			//1.改变图片显示 状态		
			colorSelf.a=1f;
			imageChange.color = colorSelf;
			//2.恢复音效播放
			AudioManager.Instance.UnPauseSFX();
			//3.持久化存储 sfx 状态 
			PlayerPrefs.SetInt("MuteSfx",0);

			//4.发送事件
			if(OnEnableSfxEvent!=null){
				OnEnableSfxEvent(true);
			}
		} else {
			isEnabelSfx=false;
			//1.改变图片显示 状态
			colorSelf.a=0.2f;
			imageChange.color = colorSelf;
			//2.暂停音效播放
			AudioManager.Instance.PauseSFX();
			//3.持久化存储 sfx 状态 
			PlayerPrefs.SetInt("MuteSfx",1);
			//4.发送事件
			if(OnEnableSfxEvent!=null){
				OnEnableSfxEvent(false);
			}
		}		
	}

}
