// Stand-in for UnityEngine.AndroidJavaObject: no Java here, so calls get default answers (0, false, "", or a further object).
// What the code relies on: UnityPlayer.currentActivity is an activity whose getPackageName gives a package name; an Intent
// records setClassName and putExtra; activity.startActivity(intent) hands the class name and string extras to
// AndroidActivities.Start (stubs/Unity/SDK); runOnUiThread runs the runnable at once; the date picker plugin's static show
// opens the DateDialog (stubs/Unity/SDK).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal const string PackageName = "com.example.player";

		readonly string className;
		string intentClassName;
		readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<AndroidJavaObject>(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "getPackageName":
					return Answer<ReturnType>(PackageName);
				case "setClassName":
					intentClassName = (string)args[1];
					return Answer<ReturnType>(this);
				case "putExtra":
					extras[(string)args[0]] = args[1] == null ? null : args[1].ToString();
					return Answer<ReturnType>(this);
				case "startActivity":
					AndroidJavaObject intent = (AndroidJavaObject)args[0];
					AndroidActivities.Start(intent.intentClassName, intent.extras);
					return default(ReturnType);
				case "runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					return default(ReturnType);
			}
			return Default<ReturnType>(methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			if (className == DateDialog.PluginClass && methodName == "show") DateDialog.Open((string)args[0], (string)args[1]);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Default<ReturnType>(methodName);
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return Default<FieldType>(fieldName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName == "currentActivity") return Answer<FieldType>(new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity"));
			return Default<FieldType>(fieldName);
		}

		public void Dispose()
		{
		}

		static T Answer<T>(object value)
		{
			return value is T ? (T)value : default(T);
		}

		static T Default<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}
	}
}
