// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject): the Java calls are
// printed; an android.content.Intent records its action, type and extras, and startActivity prints them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string className;
		string action, type;
		Dictionary<string, string> extras = new Dictionary<string, string>();

		static Dictionary<string, string> lastExtras = new Dictionary<string, string>();
		// The extras of the last intent that startActivity was given, by extra name (e.g. android.intent.extra.TEXT).
		public static IReadOnlyDictionary<string, string> LastStartedIntentExtras { get { return lastExtras; } }

		/// <summary>
		/// The constructor arguments are ignored here; Unity passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		/// <summary>
		/// Unity returns the Java method's result. This stub returns the object itself when it is a
		/// T, as for an Intent's chained calls, and default(T) otherwise.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this is T self ? self : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "setAction") action = (string)args[0];
			else if (methodName == "setType") type = (string)args[0];
			else if (methodName == "putExtra") extras[(string)args[0]] = args[1].ToString();
			else if (methodName == "startActivity") {
				AndroidJavaObject intent = (AndroidJavaObject)args[0];
				lastExtras = new Dictionary<string, string>(intent.extras);
				Debug.Log("Android: activity started with intent action=" + intent.action + " type=" + intent.type);
				foreach (var extra in intent.extras)
					Debug.Log("  " + extra.Key + " = " + extra.Value);
			}
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			object value;
			if (typeof(T) != typeof(string))
				value = new AndroidJavaObject(fieldName);
			else if (className == "android.content.Intent" && fieldName.StartsWith("ACTION_"))
				value = "android.intent.action." + fieldName.Substring(7);
			else if (className == "android.content.Intent" && fieldName.StartsWith("EXTRA_"))
				value = "android.intent.extra." + fieldName.Substring(6);
			else
				value = fieldName;
			return (T)value;
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
