namespace Cross
{
	using System;

	/// <summary>
	/// Label of an enum value, read by Extensions.ToLabel.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumLabelAttribute : Attribute
	{
		/// <summary>
		/// The label.
		/// </summary>
		public string Label { get; private set; }

		public EnumLabelAttribute(string label)
		{
			this.Label = label;
		}
	}
}
