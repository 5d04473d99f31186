// Plain stand-in for Unity's bridge to Android's Java side and for the Unity player's Java class.
// A Java class here is the stand-in class whose full C# name is the Java class name; members are
// called by name and by the number of their arguments.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly Type type;
		private readonly object instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			type = JavaClass(className);
			instance = Activator.CreateInstance(type, args);
		}

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		internal static Type JavaClass(string className) => typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new TypeLoadException("no Java class " + className);

		public void Call(string methodName, params object[] args) => Invoke(methodName, instance, args);
		public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, instance, args));
		public void CallStatic(string methodName, params object[] args) => Invoke(methodName, null, args);
		public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, null, args));
		public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
		public void Dispose() { }

		private object Invoke(string methodName, object target, object[] args)
		{
			MethodInfo method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// A Java object handed back comes wrapped, as Unity hands it.
		private static T Wrap<T>(object value) => typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(JavaClass(className), null)
		{
		}
	}
}

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		/// <summary>The game's activity; the stand-ins need nothing of it.</summary>
		public static readonly object currentActivity = new object();

		/// <summary>Queues the message; the engine delivers it at its next frame, never inside this call.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message) => UnityEngine.Engine.Queue(objectName, methodName, message);
	}
}
