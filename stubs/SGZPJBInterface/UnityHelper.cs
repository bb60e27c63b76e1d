// Stand-in for the platform SDK (plain C#): billing always answers unpaid, ads and statistics only log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SGZPJBInterface
{
	public class UnityHelper
	{
		public static UnityHelper Instance { get; } = new UnityHelper();

		// The setting SDK_PLATFORM ("IG", "JD", "WO"); unset, "": none of them.
		public static string Current_PlatformType = Environment.GetEnvironmentVariable("SDK_PLATFORM") ?? "";
		public static bool Switch;
		public static bool bBuyClick;
		public static string m_PhoneStatic;

		public static event Action Success;
		public static event Action Failure;
		public static event Action TimeOutEvent;
		public static event Action ShowMash;
		public static event Action OnBuyCharacterSuccess;
		public static event Action<string> ConvertCodeEvent;
		public static event Action<string> CacheVideoEvent;

		static IDictionary _eventIds;

		public int FreeReLifeCount;

		UnityHelper() {}

		public void AddFreeRelife(int count) { FreeReLifeCount += count; }

		// Never pays: the answer is always Failure.
		public static void Unity_Billing(string code)
		{
			Debug.Log("Billing: " + code + " unpaid");
			SdkAnswers.Later(() => Failure?.Invoke());
		}

		// Nothing to restore: Failure, then the waiting mask is released.
		public static void Unity_Restore()
		{
			Debug.Log("Restore: nothing bought");
			SdkAnswers.Later(() =>
			{
				Failure?.Invoke();
				ShowMash?.Invoke();
			});
		}

		public static void Unity_RestoreCancel() { Debug.Log("Restore cancelled"); }

		// Answers "type|count"; count "0" = invalid code.
		public static void Unity_ConvertCode(string code)
		{
			Debug.Log("ConvertCode: " + code);
			SdkAnswers.Later(() => ConvertCodeEvent?.Invoke("0|0"));
		}

		public static bool IsNetWork() { return true; }

		public static bool Unity_GetMute() { return false; }

		public static void Unity_PopAD() { Debug.Log("Ad: pop"); }

		public static void Unity_GetVideoAD() { Debug.Log("Ad: video"); }

		public static void Unity_ExitApp() { Application.Quit(); }

		// Records the new character as owned.
		public static void NewRole() { PlayerPrefs.SetInt("com.alvara.manuganu2.item2", 1); }

		// Logs the event with its id from the game's EventDict (found at run time: this assembly cannot reference the game).
		public static void Unity_EventStatistics(string name)
		{
			if (_eventIds == null)
			{
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("EventDict")).FirstOrDefault(t => t != null);
				if (type != null)
				{
					Activator.CreateInstance(type); // its constructor fills the table
					_eventIds = (IDictionary)type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
						.First(f => f.FieldType == typeof(Dictionary<string, string>)).GetValue(null);
				}
			}
			Debug.Log("Statistics: " + name + " " + _eventIds?[name]);
		}
	}

	// Delivers the SDK's answers on the next frame, as the native side calls back later
	// (UIExchange shows its spinner only after Unity_ConvertCode returns).
	internal class SdkAnswers : MonoBehaviour
	{
		static SdkAnswers _instance;
		static readonly List<Action> _pending = new List<Action>();

		internal static void Later(Action answer)
		{
			if (_instance == null)
			{
				_pending.Clear();
				var go = new GameObject("[SDK]");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<SdkAnswers>();
			}
			_pending.Add(answer);
		}

		void Update()
		{
			Action[] answers = _pending.ToArray();
			_pending.Clear();
			foreach (Action answer in answers) answer();
		}
	}
}
