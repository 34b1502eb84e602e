// Stand-in for SimpleSQL's PrimaryKey attribute: marks a row class's key property (queries map by column name).
using System;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
