// Stand-in for Unity's Android Java bridge (AndroidJavaObject / AndroidJavaClass) and for the game's Java
// activity behind it. UnityPlayer.currentActivity answers as the Java side would: on a later frame, by
// sending a message to the GameObject "PayCallbackObj" (what UnitySendMessage does on a phone).
// - purchases (GamePay, GamePay360, CallbackTest): PayCallbackFailed(index): nothing is ever paid, except
//   the next purchase after a test calls Test_PayNextSucceeds(), which answers PayCallbackSuccess(index);
// - GamePhoneNum: PayCallbackGetPhoneNum("") (no phone number); GameLogIn: LogInCallbackFailed("0") (not
//   signed in); GameMusicEnable: PayCallbackMusicEnable("1") (music on); CheckMM: PayCallbackCheckMM("0");
// - GameExit: Application.Quit();
// - analytics (TalkingData*), vibration (StartShock, StopShock, ShockTest), GameShare, GameMore, GetGameInfo
//   and anything else: only logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const string CallbackObj = "PayCallbackObj";

		class Answer
		{
			public int Frame;
			public string Method;
			public string Arg;
		}

		// Delivers the activity's answers from its Update, one frame or more after the call.
		sealed class ActivityPump : MonoBehaviour
		{
			void Update()
			{
				while (s_Queue.Count > 0 && s_Queue[0].Frame < Time.frameCount)
				{
					Answer msg = s_Queue[0];
					s_Queue.RemoveAt(0);
					GameObject go = GameObject.Find(CallbackObj);
					if (go == null)
					{
						Debug.Log("SendMessage: object " + CallbackObj + " not found (" + msg.Method + ")");
						continue;
					}
					go.SendMessage(msg.Method, msg.Arg);
				}
			}
		}

		static List<Answer> s_Queue = new List<Answer>();
		static ActivityPump s_Pump;
		static bool s_PayNextSucceeds;

		string m_ClassName;
		bool m_Activity;

		public AndroidJavaObject(string p_className, params object[] p_args)
		{
			m_ClassName = p_className;
		}

		// For tests only: the next purchase is answered as paid.
		public static void Test_PayNextSucceeds()
		{
			s_PayNextSucceeds = true;
		}

		public T GetStatic<T>(string p_fieldName)
		{
			if (m_ClassName == "com.unity3d.player.UnityPlayer" && p_fieldName == "currentActivity")
			{
				AndroidJavaObject activity = new AndroidJavaObject("android.app.Activity");
				activity.m_Activity = true;
				return (T)(object)activity;
			}
			return default(T);
		}

		public void Call(string p_methodName, params object[] p_args)
		{
			Debug.Log("AndroidJavaObject " + m_ClassName + "." + p_methodName + "(" + P_ArgText(p_args) + ")");
			if (!m_Activity)
			{
				return;
			}
			string arg0 = p_args != null && p_args.Length > 0 && p_args[0] != null ? p_args[0].ToString() : "";
			switch (p_methodName)
			{
				case "GamePay":
				case "GamePay360":
				case "CallbackTest":
					P_Answer(s_PayNextSucceeds ? "PayCallbackSuccess" : "PayCallbackFailed", arg0);
					s_PayNextSucceeds = false;
					break;
				case "GamePhoneNum":
					P_Answer("PayCallbackGetPhoneNum", "");
					break;
				case "GameLogIn":
					P_Answer("LogInCallbackFailed", "0");
					break;
				case "GameMusicEnable":
					P_Answer("PayCallbackMusicEnable", "1");
					break;
				case "CheckMM":
					P_Answer("PayCallbackCheckMM", "0");
					break;
				case "GameExit":
					Application.Quit();
					break;
			}
		}

		public void Dispose()
		{
		}

		static void P_Answer(string p_method, string p_arg)
		{
			if (s_Pump == null)
			{
				s_Queue.Clear();
				GameObject go = new GameObject("AndroidActivity");
				Object.DontDestroyOnLoad(go);
				s_Pump = go.AddComponent<ActivityPump>();
			}
			Answer msg = new Answer();
			msg.Frame = Time.frameCount;
			msg.Method = p_method;
			msg.Arg = p_arg;
			s_Queue.Add(msg);
		}

		static string P_ArgText(object[] p_args)
		{
			List<string> parts = new List<string>();
			foreach (object a in p_args ?? new object[0])
			{
				Array ary = a as Array;
				if (ary != null)
				{
					List<string> items = new List<string>();
					foreach (object item in ary)
					{
						items.Add(Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture));
					}
					parts.Add("[" + string.Join(",", items) + "]");
				}
				else
				{
					parts.Add(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string p_className) : base(p_className)
		{
		}
	}
}
