// Stand-in for the platform's Welririx.CDR.BusinessLogic.ITradeLicense (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface ITradeLicense : ICommonApplication
	{
		IComponentCode LicenseCategory { get; }
		IContact Licensee { get; }
		string LicenseNumber { get; }
		ILicenseTypeBase LicenseType { get; }
		ILicenseProcessStateBase ProcessState { get; }
		int TradeLicenseKey { get; set; }
		Result ProcessBillingAccountTransfer(ISupervisorApproval spr, BillingAccountChangeTransferType changeAccountTransferType);
	}
}
