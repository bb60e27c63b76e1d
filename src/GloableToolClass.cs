/*
 * Static helpers over PlayerPrefs, plus a data-path lookup. The getters never hand back an unset
 * value: a missing or default entry is first written as 1 or "1", which is why ItemManager's
 * switch flags start out on.
 */
using UnityEngine;

public class GloableToolClass {
	public GloableToolClass() {

	}

	/// <summary>
	/// 取得项目数据路径
	/// </summary>
	/// <returns></returns>
	public static string GetAppPath() {

		string path = string.Empty;
		// Editor runs use the project's Assets folder; builds use the writable per-user data
		// folder.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			path = Application.dataPath;
		} else {
			path = Application.persistentDataPath;
		}
		return path;
	}

	/// <summary>
	/// 保存数据到本地Xml文件中 int类型
	/// </summary>
	/// <param name="Key"></param>
	/// <param name="Value"></param>
	public static void SeveDataInfo_int (string Key, int Value) {
		PlayerPrefs.SetInt (Key, Value);
	}

	/// <summary>
	/// 把数据从本地Xml文件中取出 int类型
	/// </summary>
	/// <returns></returns>
	public static int GetDataInfo_int (string Key) {
		int Value = PlayerPrefs.GetInt (Key);
		// PlayerPrefs returns 0 for a missing key, so a missing key and a stored 0 are treated
		// alike, and the result is never 0.
		if (Value == 0) {
			SeveDataInfo_int (Key, 1);
		}
		return PlayerPrefs.GetInt (Key);
	}

	/// <summary>
	/// 保存数据到本地Xml文件中 String类型
	/// </summary>
	/// <param name="Key"></param>
	/// <param name="Value"></param>
	public static void SeveDataInfo_string (string Key, string Value) {
		// Returns early only when the value is null and the key is also null or empty; every other
		// pair is written.
		if (Value == null) {
			if (Key == null || Key == string.Empty) {
				return;
			}
		}
		PlayerPrefs.SetString (Key, Value);
	}

	/// <summary>
	/// 把数据从本地Xml文件中取出 String类型
	/// </summary>
	/// <returns></returns>
	public static string GetDataInfo_string (string Key) {
		string Value = PlayerPrefs.GetString (Key);
		if (Value == null || Value == string.Empty) {
			SeveDataInfo_string (Key, "1");
		}
		return PlayerPrefs.GetString (Key);
	}

}
