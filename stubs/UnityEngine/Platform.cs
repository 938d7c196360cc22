// Stand-in for the phone's Java activity (AndroidJavaClass, AndroidJavaObject) and for WWW. A call
// on the activity is printed and does nothing else: a purchase ("button1" to "button3") stays
// unpaid, since no payment callback ever comes. There is no network: a WWW never finishes.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWW
	{
		public WWW(string url) { this.url = url; }
		public string url { get; private set; }
		public bool isDone { get { return false; } }
		public string text { get { return ""; } }
	}
}
