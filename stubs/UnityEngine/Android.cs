// A stand-in for the Unity engine, written from this project's calls: not the engine.
// The device's Java classes, as far as this project calls them: the display's metrics answer the
// screen density that the host was given (--dpi).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Hook for the host: the density the display reports.
		public static int densityDpi = 160;
		internal string className;
		Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			// The activity hands on its window manager, which hands on its display.
			return (ReturnType)(object)new AndroidJavaObject(methodName == "getWindowManager" ? "android.view.WindowManager" : "android.view.Display");
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidJavaObject metrics = args.Length > 0 ? args[0] as AndroidJavaObject : null;
			if (className == "android.view.Display" && methodName == "getMetrics" && metrics != null)
				metrics.fields["densityDpi"] = densityDpi;
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			object v;
			return fields.TryGetValue(fieldName, out v) ? (FieldType)v : default(FieldType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
