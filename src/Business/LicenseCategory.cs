using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence category; the code is its key.
	/// </summary>
	[ComponentTable("LicenseCategory", "Code")]
	public class LicenseCategory : Component, ILicenseCategory
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public string DPDescription { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		/// <summary>
		/// Stores the category (unless its code is stored already) and links it to the licence type.
		/// </summary>
		public Result Add(int licenseTypeKey)
		{
			Result res = Result.Success;
			BeginTransaction("AddLicenseCategory");
			LicenseCategory stored = new LicenseCategory();
			stored.Code = Code;
			if (stored.LoadByKey().IsNoDataFound)
			{
				res = Insert();
			}
			if (res.IsSuccess)
			{
				res = LinkTo(licenseTypeKey);
			}
			if (res.IsSuccess)
			{
				CommitTransaction("AddLicenseCategory");
			}
			else
			{
				RollBackTransaction("AddLicenseCategory");
			}
			return res;
		}

		/// <summary>
		/// Removes the category and its links to licence types.
		/// </summary>
		public Result Delete()
		{
			Result res = Result.Success;
			BeginTransaction("DeleteLicenseCategory");
			DataStore.Execute("DELETE FROM LicenseTypeCatLink WHERE LicenseCategory = @p0", Code);
			res = DeleteRow();
			CommitTransaction("DeleteLicenseCategory");
			return res;
		}

		/// <summary>
		/// Stores the category's changes; it stays linked to the licence type.
		/// </summary>
		public Result Update(int licenseTypeKey)
		{
			Result res = Result.Success;
			res = Update();
			if (res.IsSuccess)
			{
				res = LinkTo(licenseTypeKey);
			}
			return res;
		}

		/// <summary>
		/// Links the category to a licence type (a key of 1 or less is none) unless it is linked already.
		/// </summary>
		private Result LinkTo(int licenseTypeKey)
		{
			Result res = Result.Success;
			if (licenseTypeKey > 1)
			{
				LicenseTypeCatLink link = new LicenseTypeCatLink();
				DBOperativeCollection wheres = new DBOperativeCollection();
				wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseType.LicenseTypeKey", ComparisonOperator.EqualsWithCase, licenseTypeKey));
				wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.Code", ComparisonOperator.EqualsWithCase, Code));
				if (link.Load(wheres).IsNoDataFound)
				{
					link.LicenseType.LicenseTypeKey = licenseTypeKey;
					link.LicenseCategory.Code = Code;
					res = link.Add();
				}
			}
			return res;
		}

		public override string ToString()
		{
			return Code;
		}
	}
}
