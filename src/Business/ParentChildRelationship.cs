using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A link from a child licence to its parent licence, with comments. A pair (parent, child) names one link.
	/// </summary>
	public class ParentChildRelationship : Component, IParentChildRelationship
	{
		public int ParentChildRelationshipKey { get; set; }
		public ITradeLicense ParentLicense { get; set; }
		public ITradeLicense ChildLicense { get; set; }
		public string Comments { get; set; }

		protected override string[] AlternateKey
		{
			get { return new[] { "ParentLicense", "ChildLicense" }; }
		}

		/// <summary>
		/// Stores a new link; a licence given only by its number is looked up first.
		/// </summary>
		public Result AddParentChildRelationship()
		{
			Result res = FindLicenses();
			if (res.IsSuccess)
			{
				ParentChildRelationshipKey = 0;
				res = Insert();
			}
			return res;
		}

		/// <summary>
		/// Writes the link's comments.
		/// </summary>
		public Result UpdateParentChildRelationship()
		{
			return Update();
		}

		/// <summary>
		/// Loads the link by its key when it has one, else the link of the parent and the child.
		/// </summary>
		public override Result Load()
		{
			if (HasKey)
			{
				return LoadByKey();
			}
			Result res = FindLicenses();
			if (res.IsSuccess)
			{
				res = base.Load();
			}
			return res;
		}

		void IParentChildRelationship.Clear()
		{
			Clear();
		}

		/// <summary>
		/// Loads the parent and the child by their numbers when only the numbers are set; NoDataFound when one is unknown.
		/// </summary>
		private Result FindLicenses()
		{
			Result res = Result.Success;
			foreach (ITradeLicense license in new[] { ParentLicense, ChildLicense })
			{
				if (license.TradeLicenseKey <= 1 && license.LicenseNumber.Length > 0)
				{
					res += license.Load();
				}
				if (license.TradeLicenseKey <= 1)
				{
					return Result.NoDataFound;
				}
			}
			return res;
		}
	}
}
