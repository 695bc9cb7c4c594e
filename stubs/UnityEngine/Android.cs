// Stand-in for the Unity engine's bridge to Android (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaRunnable). No device is here: each Java call is written as one line, a call that
// returns an object hands back a stand-in for it, and a runnable handed over is run.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		protected string className;

		protected AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args) => Invoke<object>(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);

		protected T Invoke<T>(string member, object[] args)
		{
			Console.WriteLine("java: " + className + "." + member + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a)) + ")");
			foreach (AndroidJavaRunnable run in args.OfType<AndroidJavaRunnable>())
				run();
			return Result<T>(member);
		}

		protected T Result<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName) => Result<T>(fieldName);
		public T CallStatic<T>(string methodName, params object[] args) => Invoke<T>(methodName, args);
	}
}
