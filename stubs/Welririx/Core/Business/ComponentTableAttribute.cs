// Stand-in for the platform's mapping of a component to its table: the table and key column when they differ
// from the defaults (the class name, and the class name followed by "Key").
using System;

namespace Welririx.Core.Business
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class ComponentTableAttribute : Attribute
	{
		public ComponentTableAttribute(string table, string key)
		{
			this.Table = table;
			this.Key = key;
		}
		public string Table { get; private set; }
		public string Key { get; private set; }
	}
}
