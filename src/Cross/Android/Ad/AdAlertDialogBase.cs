using System.Collections.Generic;
using UnityEngine;

namespace Cross.Android.Ad
{
	/// <summary>
	/// Ad alert dialog base.
	/// </summary>
	[ExecuteInEditMode]
	public abstract class AdAlertDialogBase<T> : AndroidBase<T> where T : AdAlertDialogBase<T>
	{

		//==============================================================================
		// 変数
		//==============================================================================

		// 生成フラグ.
		protected bool create = false;



		//==============================================================================
		// 関数
		//==============================================================================
		/// <summary>
		/// 生成.
		/// </summary>
		public abstract void Create();
	

		/// <summary>
		/// 実行.
		/// </summary>
		/// <param name="params">Parameters.</param>
		protected void CreateExecute(params object[] @params)
		{
			// スキップ判定.
			if (Skip)
			{
				return;
			}

			// クラスが存在するか.
			if (!ExistAndroidJavaObject)
			{
				return;
			}

			// 生成済み判定.
			if (create)
			{
				return;
			}

			// パラメーターを作成.
			List<object> list = new List<object>();
			string value = string.Empty;
			// Joins the parameters with "_". A null adds a bare "_", and a value after a leading
			// null gets no separator: (null, 5) gives "_5".
			if (@params != null && @params.Length > 0)
			{
				for (int i = 0, max = @params.Length; i < max; i++)
				{
					if (@params[i] == null)
					{
						value += "_";
					}
					else
					{
						if (string.IsNullOrEmpty(value))
						{
							value += @params[i].ToString();
						}
						else
						{
							value += "_" + @params[i].ToString();
						}
					}
				}
			}
			list.Add(value);

			// 処理.
			try
			{
				Call("create", list.ToArray());
				// This is set only after the native call succeeds, so a failed create can be
				// retried.
				create = true;
			}
			catch
			{
				// 処理無し.
			}
		}

		/// <summary>
		/// 表示.
		/// </summary>
		/// <param name="icon">アイコン</param>
		/// <param name="title">タイトル</param>
		/// <param name="message">内容</param>
		/// <param name="positiveText">positive text.</param>
		/// <param name="positiveGameObject">Target game object.</param>
		/// <param name="positiveMethod">Target method.</param>
		/// <param name="positiveValue">Target method argument.</param>
		/// <param name="neutralText">neutral text.</param>
		/// <param name="neutralGameObject">Target game object.</param>
		/// <param name="neutralMethod">Target method.</param>
		/// <param name="neutralValue">Target method argument.</param>
		/// <param name="negativeText">negative text.</param>
		/// <param name="negativeGameObject">Target game object.</param>
		/// <param name="negativeMethod">Target method.</param>
		/// <param name="negativeValue">Target method argument.</param>
		/// <param name="params">Parameters.</param>
		public void Show(
			int icon, 
			string title,
			string message,
			string positiveText,
			GameObject positiveGameObject,
			string positiveMethod,
			string positiveValue,
			string neutralText,
			GameObject neutralGameObject,
			string neutralMethod,
			string neutralValue,
			string negativeText,
			GameObject negativeGameObject,
			string negativeMethod,
			string negativeValue,
			params object[] @params)
		{
			// スキップ判定.
			if (Skip)
			{
				return;
			}
			
			// クラスが存在するか.
			if (!ExistAndroidJavaObject)
			{
				return;
			}

			// パラメーターを作成.
			string value = string.Empty;
			// Builds the same "_"-joined string as CreateExecute.
			if (@params != null && @params.Length > 0)
			{
				for (int i = 0, max = @params.Length; i < max; i++)
				{
					if (@params[i] == null)
					{
						value += "_";
					}
					else
					{
						if (string.IsNullOrEmpty(value))
						{
							value += @params[i].ToString();
						}
						else
						{
							value += "_" + @params[i].ToString();
						}
					}
				}
			}

			// 処理.
			try
			{
				// A null GameObject is sent as an empty name, because the native side addresses
				// callbacks by object name. Exceptions are swallowed, so a failed show gives no
				// signal.
				Call("show", 
				     icon, 
				     title,
				     message,
				     positiveText,
				     positiveGameObject == null ? string.Empty : positiveGameObject.name,
				     positiveMethod,
				     positiveValue,
				     neutralText,
				     neutralGameObject == null ? string.Empty : neutralGameObject.name,
				     neutralMethod,
				     neutralValue,
				     negativeText,
				     negativeGameObject == null ? string.Empty : negativeGameObject.name,
				     negativeMethod,
				     negativeValue,
				     value);
			}
			catch
			{
				// 処理無し.
			}
		}

	}
}
