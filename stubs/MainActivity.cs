// Stand-in for the Android host activity (ads, billing, sign-in and sharing SDKs). It records every
// call and answers as the Java side would, on the next frame, through UnitySendMessage to the
// object named Plugin_Miririo. Billing answers unpaid unless a test's own call sets answerPaid.
using System.Collections.Generic;
using UnityEngine;

namespace com.dalbetra.unitygame
{
	public class MainActivity : AndroidJavaObject
	{
		static MainActivity instance = new MainActivity();
		public static List<string> calls = new List<string>();
		public static string channel = "0";
		public static bool answerPaid;

		public static AndroidJavaObject getInstance() { return instance; }

		internal static void Reset()
		{
			calls.Clear();
			channel = "0";
			answerPaid = false;
		}

		public override void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			switch(methodName)
			{
				case "FunctionS":
				case "FunctionK":
					Answer((string)args[0], "");
					break;
				case "FunctionC":
					Answer((string)args[0], channel);
					break;
				case "purchaseProduct":
					Answer(answerPaid ? "BuySuccess" : "BuyFail", "");
					break;
				case "TencentLogin":
					Answer("TencentResult", args[0].ToString());
					Answer("TencentAcount", "user" + args[0]);
					break;
				case "TencentLoginOut":
					Answer("TencentResult", "3");
					break;
			}
		}

		static void Answer(string methodName, string message)
		{
			Engine.UnitySendMessage("Plugin_Miririo", methodName, message);
		}
	}
}
