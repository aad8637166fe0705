// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's
// Android activity with its billing SDK. makeOrder refuses every order: after a moment it answers
// unpaid to the game through UnitySendMessage("MMPurchase", "OnBillingFinish", "product_id,0"), as
// the activity would. Only a test's own call to PayNextOrder makes the next answer paid.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		public AndroidJavaObject(object target) { this.target = target; }
		public T GetStatic<T>(string fieldName)
		{
			return (T)target.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		}
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public void Call(string methodName, params object[] args)
		{
			target.GetType().GetMethod(methodName).Invoke(target, args);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className == "com.unity3d.player.UnityPlayer" ? new UnityPlayer() : null) { }
	}

	/// <summary>The player class: currentActivity is the game's activity.</summary>
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject(new UnityPlayerActivity());
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject target = GameObject.Find(objectName);
			if (target != null) target.SendMessage(methodName, message);
		}
	}

	public class UnityPlayerActivity
	{
		static bool payNext;
		public static int orders;
		/// <summary>For tests only: the next order is answered paid.</summary>
		public static void PayNextOrder() { payNext = true; }

		public void makeOrder(AndroidJavaObject activity, string product_id, int count)
		{
			orders++;
			string answer = product_id + "," + (payNext ? "1" : "0");
			payNext = false;
			Debug.Log("billing: order " + product_id + " x" + count + (answer.EndsWith("1") ? " paid" : " refused"));
			Engine.Post(1f, () => UnityPlayer.UnitySendMessage("MMPurchase", "OnBillingFinish", answer));
		}
	}
}
