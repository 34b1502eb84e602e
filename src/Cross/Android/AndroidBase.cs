namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Base of the components that call a native Android object.
	/// </summary>
	public class AndroidBase<T> : Singleton<T> where T : AndroidBase<T>
	{
		/// <summary>
		/// The native object.
		/// </summary>
		protected AndroidJavaObject javaObject;

		/// <summary>
		/// Whether the instance exists.
		/// </summary>
		public static bool Exist
		{
			get { return Instance != null; }
		}

		protected bool Skip
		{
			get { return false; }
		}

		protected bool ExistAndroidJavaObject
		{
			get { return javaObject != null; }
		}

		protected void Call(string methodName, params object[] args)
		{
			javaObject.Call(methodName, args);
		}
	}
}
