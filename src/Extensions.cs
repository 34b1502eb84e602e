/*
 * Extension helpers: a fluent guard that throws a supplied exception when its predicate holds,
 * used to read an enum member's EnumLabelAttribute text.
 */
using System.Linq;
using Cross;

public static class Extensions {
	public static T ThrowIf<T>(this T value, System.Func<T,bool> predicate, System.Exception exception) {
		if (predicate (value)) {
			throw exception;
		}
		return value;
	}
	public static string ToLabel(this System.Enum value) {
		// Throws ArgumentException when the member has no EnumLabelAttribute; otherwise the first
		// one found supplies the label.
		return value
			.GetType ()
			.GetField (value.ToString ())
			.GetCustomAttributes (typeof (EnumLabelAttribute), false)
			.Cast<EnumLabelAttribute> ()
			.FirstOrDefault ()
			.ThrowIf (a => object.ReferenceEquals(a, null), new System.ArgumentException ("属性が設定されていません。"))
			.Label;
	}
}
