// Stand-in for the platform's site records of an application (a licence): its addresses, land parcels and
// properties (tables SiteAddress, SiteParcel, SiteProperty; CommonApplication is the licence's key).
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class SiteAddress : Component
	{
		public int SiteAddressKey { get; set; }
		public ICommonApplication CommonApplication { get; set; }
		public string Address { get; set; }
	}

	public class SiteParcel : Component
	{
		public int SiteParcelKey { get; set; }
		public ICommonApplication CommonApplication { get; set; }
		public string ParcelID { get; set; }
		public string ParcelName { get; set; }
		public string ParcelType { get; set; }
		public int Version { get; set; }
	}

	public class SiteProperty : Component
	{
		public int SitePropertyKey { get; set; }
		public ICommonApplication CommonApplication { get; set; }
		public string PropertyID { get; set; }
		public string PropertyName { get; set; }
		public string PropertyType { get; set; }
	}

	public class SiteAddressCollection : ComponentCollection
	{
	}

	public class SiteParcelCollection : ComponentCollection
	{
	}

	public class SitePropertyCollection : ComponentCollection
	{
	}
}
