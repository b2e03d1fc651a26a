// Stand-in for Unity's Android bridge, AndroidJavaClass and AndroidJavaObject, written from what src/
// calls. It reaches the small C# classes in Java.cs that play the Java side, by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly object target;
		readonly Type type;

		internal AndroidJavaObject(object target, Type type)
		{
			this.target = target;
			this.type = type;
		}

		public void Call(string methodName, params object[] args)
		{
			type.GetMethod(methodName).Invoke(target, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Wrap<T>(type.GetMethod(methodName).Invoke(target, args));
		}

		public T Get<T>(string fieldName)
		{
			return Wrap<T>(type.GetField(fieldName).GetValue(target));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Wrap<T>(type.GetField(fieldName).GetValue(null));
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value, value.GetType());
			if (typeof(T) == typeof(AndroidJavaObject[]) && value != null)
				return (T)(object)Array.ConvertAll((object[])value, v => new AndroidJavaObject(v, v.GetType()));
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>The Java class of that name is the C# class of its last part in Android.</summary>
		public AndroidJavaClass(string className)
			: base(null, Type.GetType("Android." + className.Substring(className.LastIndexOf('.') + 1), true))
		{
		}
	}
}
