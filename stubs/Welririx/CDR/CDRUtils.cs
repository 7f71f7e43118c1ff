// Stand-in for the platform's Welririx.CDR.CDRUtils (class): called members only.
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.Core;
using Welririx.Core.AccessControl;
using System;

namespace Welririx.CDR
{
	/// <summary>Checks shared by the CDR products: applicant changes (whether the billing account is touched) and
	/// filter codes (the codes a product offers for a type).</summary>
	public class CDRUtils
	{
		public static Result SetRespAccountHolder(ICommonApplication oApl, ICommonApplicant oApp, object p2)
		{
			throw new NotImplementedException();
		}
		/// <summary>Whether an applicant change needs the user's confirmation: a code (2290981, 2290982, 2290988)
		/// answers when it changes the primary applicant's or the responsible account holder's billing account. That
		/// is a billing matter: without CDR Billing no change needs one.</summary>
		public static Result ValidateApplicants(ICommonApplication app, ICommonApplicationType commonApplicationType, ICommonApplicant licenseContact, CDRApplicantChangeAction applicantChangeAction)
		{
			IAccessUser user = AppletHost.CurrentUser;
			if (user.HasPurchasedServerLicense("CDR Billing")) throw new NotImplementedException();
			return Result.Success;
		}
		/// <summary>Whether a code is one that the product offers for the type today. The trade licence's filter codes
		/// (its groups LicenseCategory, TradeLicenseCategory and TradeLicense all name them) are the licence
		/// categories linked to the licence type.</summary>
		public static bool ValidateFilterCode(CDRProductFamily family, CDRFilterCodeGroupType group, string type, string code, IAccessUser currentUser)
		{
			if (family != CDRProductFamily.TradeLicense) throw new NotImplementedException();
			string today = DataStore.ToDb(ServerApplication.GetDateToday()).ToString();
			object n = DataStore.Scalar("SELECT COUNT(*) FROM LicenseTypeCatLink l JOIN LicenseType t ON t.LicenseTypeKey = l.LicenseType"
				+ " JOIN LicenseCategory c ON c.Code = l.LicenseCategory WHERE UPPER(t.LicenseType) = UPPER(@p0) AND UPPER(c.Code) = UPPER(@p1)"
				+ " AND (c.EffectiveDate IS NULL OR c.EffectiveDate <= @p2) AND (c.ExpireDate IS NULL OR c.ExpireDate > @p2)", type ?? "", (code ?? "").Trim(), today);
			return Convert.ToInt32(n) > 0;
		}
	}
}
