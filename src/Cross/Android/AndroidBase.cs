namespace Cross.Android
{
	using UnityEngine;

	/// <summary>
	/// Base of the components that call a native Android object: T's Java class is cross.android[.sub].T.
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

		/// <summary>
		/// Makes the native object of the one instance.
		/// </summary>
		protected new bool Awake()
		{
			if (base.Awake())
				return true;
			javaObject = new AndroidJavaObject(typeof(T).Namespace.ToLowerInvariant() + "." + typeof(T).Name);
			return false;
		}

		protected void Call(string methodName, params object[] args)
		{
			javaObject.Call(methodName, args);
		}
	}
}
