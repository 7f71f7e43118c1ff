// Stand-in for the platform's site records of an application (a licence): its addresses, land parcels and
// properties (tables SiteAddress, SiteParcel, SiteProperty; CommonApplication is the licence's key).
using System.Reflection;
using Welririx.Core;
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
		public int Version { get; set; } = 1;
	}

	public class SiteProperty : Component
	{
		public int SitePropertyKey { get; set; }
		public ICommonApplication CommonApplication { get; set; }
		public string PropertyID { get; set; }
		public string PropertyName { get; set; }
		public string PropertyType { get; set; }
	}

	/// <summary>The site rows of one kind of an application.</summary>
	public class SiteCollection : ComponentCollection
	{
		/// <summary>Makes the stored rows of the application those the collection holds: the rows it no longer holds
		/// are removed, the new ones stored for the application.</summary>
		public Result Save(ICommonApplication application)
		{
			Result res = Result.Success;
			SiteCollection stored = (SiteCollection)ServerApplication.NewInstance(GetType());
			stored.Owner = (Component)application;
			PropertyInfo owner = OwnerReference(ItemMeta, application.GetType());
			foreach (Component row in stored)
			{
				if (FindByKey(row.PrimaryKey) == null) res += row.DeleteStoredRow();
			}
			foreach (Component row in this)
			{
				if (row.HasKey) continue;
				owner.SetValue(row, application, null);
				res += row.InsertRow();
			}
			return res;
		}
	}

	public class SiteAddressCollection : SiteCollection
	{
	}

	public class SiteParcelCollection : SiteCollection
	{
	}

	public class SitePropertyCollection : SiteCollection
	{
	}
}
