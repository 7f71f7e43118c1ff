using System;
using System.Collections;
using System.Data;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Starting a licence: numbering, first milestone, contacts and details, copies.
	/// </summary>
	public partial class TradeLicense
	{
		public ICommonApplicantCollection ContactLinks { get { throw new NotImplementedException(); } }
		public Result CopyFrom(ITradeLicense copyApp)
		{
			throw new NotImplementedException();
		}
		public Result GetPrimaryApplicant(ref ICommonApplicant oPrimary)
		{
			throw new NotImplementedException();
		}
		Result BusinessLogic.ICommonApplication.GetPrimaryApplicant(out BusinessLogic.ICommonApplicant otherApplicant)
		{
			ICommonApplicant primary = null;
			Result r = GetPrimaryApplicant(ref primary);
			otherApplicant = primary as BusinessLogic.ICommonApplicant;
			return r;
		}
		public Result AddStartLicenseDetails()
		{
			throw new NotImplementedException();
		}
		public Result AddTradeLicense()
		{
			throw new NotImplementedException();
		}
		public Result ClearAgencyChildren()
		{
			throw new NotImplementedException();
		}
		public Result ProcessBillingAccountTransfer(BusinessLogic.ISupervisorApproval spr, BillingAccountChangeTransferType changeAccountTransferType)
		{
			throw new NotImplementedException();
		}
	}
}
