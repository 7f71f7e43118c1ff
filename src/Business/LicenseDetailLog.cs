using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A change of a licence detail: what changed, who changed it and when.
	/// </summary>
	public class LicenseDetailLog : Component
	{
		public int LicenseDetailLogKey { get; set; }
		public ILicenseDetail LicenseDetail { get; set; }
		public string ChangedBy { get; set; }
		public DateTime ChangeDateTime { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Stores a change of the detail, made now by the detail's user.
		/// </summary>
		internal static Result AddFor(LicenseDetail detail, string description)
		{
			Result res = Result.Success;
			LicenseDetailLog row = new LicenseDetailLog();
			row.LicenseDetail = detail;
			row.ChangedBy = detail.CurrentUser == null ? "" : detail.CurrentUser.UserName;
			row.ChangeDateTime = ServerApplication.GetDateNow();
			row.Description = description;
			res = row.Insert();
			return res;
		}
	}

	/// <summary>
	/// The change log of a licence detail (LicenseDetail: its key).
	/// </summary>
	public class LicenseDetailLogCollection : ComponentCollection, ILicenseDetailLogCollection
	{
		public int LicenseDetail { get; set; }
	}
}
