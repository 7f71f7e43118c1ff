/*
 * A licence contact as licence code sees it; LicenseContact implements it, and saving a licensee
 * link also stores that contact as the licence's licensee.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;
using Welririx.Resources;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseContact : BusinessLogic.ILicenseContact
	{
		int ApplicantKey { get; set; }
		IComponentCode Capacity { get; }
		ICommonApplication CommonApplication { get; }
		IContact Contact { get; }
		OtherContactType ContactType { get; set; }
		bool IsLicensee { get; set; }
		bool IsRespAccountHolder { get; }
		ITradeLicense TradeLicense { get; set; }
		Result Clear();
		/// <summary>
		/// With p1 false the contact keeps its own key, and with p2 false it keeps its own licence.
		/// </summary>
		void CopyFrom(ILicenseContact anContact, bool p1, bool p2);
		void CopyFrom(ILicenseContact licenseContact);
		Result DeleteLicenseContact();
		Result LoadByKey();
		Result LoadTradeLicenseInfoByLicensee(out DataSetPager lookupData);
	}
}
