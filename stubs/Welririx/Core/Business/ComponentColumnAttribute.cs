// Stand-in for the platform's mapping of a property to a column of another name (a property cannot be named like
// its class, as LicenseType.LicenseType would be).
using System;

namespace Welririx.Core.Business
{
	[AttributeUsage(AttributeTargets.Property)]
	public class ComponentColumnAttribute : Attribute
	{
		public ComponentColumnAttribute(string name)
		{
			this.Name = name;
		}
		public string Name { get; private set; }
	}
}
