/*
 * Builds an option string from the create parameters and passes it to the Java object's "create"
 * call, while Show calls "show" with no arguments. Both methods return early when Skip is true or
 * no Java object exists, and both ignore any exception from Call.
 */
namespace Cross.Android.Ad
{
	using System.Collections.Generic;

	/// <summary>
	/// Ad dialog base.
	/// </summary>
	public abstract class AdDialogBase<T> : AndroidBase<T> where T : AdDialogBase<T>
	{
		/// <summary>
		/// Create this instance.
		/// </summary>
		public abstract void Create();

		/// <summary>
		/// Create this instance.
		/// </summary>
		protected void Create(params object[] @params)
		{
			if (Skip)
				return;
			if (!ExistAndroidJavaObject)
				return;

			var list = new List<object>();

			var option = string.Empty;
			if (@params != null && @params.Length > 0) {
				for (int i = 0, imax = @params.Length; i < imax; i++) {
					// A null adds only "_", so (3, null, "a") becomes "3", then "3_", then "3__a".
					if (@params[i] == null) {
						option += "_";
					} else if (string.IsNullOrEmpty(option)) {
						option += @params[i].ToString();
					} else {
						option = option + "_" + @params[i].ToString();
					}
				}
			}
			list.Add(option);
			try { Call("create", list.ToArray()); } catch {}
		}

		/// <summary>
		/// Show this instance.
		/// </summary>
		public void Show()
		{
			if (Skip)
				return;
			if (!ExistAndroidJavaObject)
				return;
			try { Call("show", new object[0]); } catch {}
		}
	}
}
