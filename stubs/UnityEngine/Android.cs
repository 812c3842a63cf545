// Stand-in for Unity's bridge to Android's Java: no Java runs here. Each GetStatic, CallStatic and
// Call prints one line with its arguments; what comes back is only a named reference to the Java
// side (a string or object named after the call), never a value of its own.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string name;

		public AndroidJavaObject (string className, params object[] args)
		{
			name = className;
			Print ("new " + className, args);
		}

		protected AndroidJavaObject ()
		{
		}

		public void Call (string methodName, params object[] args)
		{
			Print (name + "." + methodName, args);
		}

		public T Call<T> (string methodName, params object[] args)
		{
			Print (name + "." + methodName, args);
			return Reference<T> (name + "." + methodName);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Print (name + "." + methodName, args);
			return Reference<T> (name + "." + methodName);
		}

		public T GetStatic<T> (string fieldName)
		{
			Console.WriteLine ("[android] " + name + "." + fieldName);
			return Reference<T> (name + "." + fieldName);
		}

		public override string ToString ()
		{
			return name;
		}

		static T Reference<T> (string to)
		{
			if (typeof (T) == typeof (string)) {
				return (T)(object)to;
			}
			if (typeof (T) == typeof (AndroidJavaObject)) {
				return (T)(object)new AndroidJavaClass (to);
			}
			return default (T);
		}

		static void Print (string call, object[] args)
		{
			Console.WriteLine ("[android] " + call + "(" + string.Join (", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
			name = className;
		}
	}
}
