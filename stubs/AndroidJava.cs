// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable): no
// device here. Each call is logged with its arguments, a call that returns an object returns a new
// stand-in object, and a runnable argument (runOnUiThread) runs at once.
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		readonly string javaName;

		public AndroidJavaObject(string className, params object[] args) : this(className)
		{
			Debug.Log("Android: new " + Describe(className, args));
		}

		// An object the Java side handed back, or a class: nothing is constructed, nothing logged.
		internal AndroidJavaObject(string javaName) { this.javaName = javaName; }

		string Describe(string member, object[] args)
		{
			if (args == null) return member;
			return member + "(" + string.Join(", ", args.Select(a => a is AndroidJavaRunnable ? "runnable" : a is AndroidJavaObject o ? o.javaName : a)) + ")";
		}

		T Answer<T>(string member, object[] args)
		{
			Debug.Log("Android: " + javaName + "." + Describe(member, args));
			foreach (AndroidJavaRunnable run in (args ?? new object[0]).OfType<AndroidJavaRunnable>()) run();
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(javaName + "." + member) : default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
