// Stand-in for the platform's CDR application (Welririx.CDR.Application): the row behind a licence that its
// billing account, fees, payments and attachments hang on.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR
{
	public class Application : Component, IApplication
	{
		public int ApplicationKey { get; set; }
		public int Account { get; set; }
		public IComponentCollection Fees { get { throw new NotImplementedException(); } }
		public IComponentCollection ApplicationAttachments { get { throw new NotImplementedException(); } }
		public IComponentCollection FeePayments { get { throw new NotImplementedException(); } }
		public IComponentCollection Payments { get { throw new NotImplementedException(); } }
		public decimal TotalDeposits { get { throw new NotImplementedException(); } }
		public decimal TotalOverpayments { get { throw new NotImplementedException(); } }
		public decimal TotalUnpaidFees { get { throw new NotImplementedException(); } }

		public Result CheckBeforeChangingBillingAccount()
		{
			throw new NotImplementedException();
		}
		public Result LoadFeeTransactionsBilling(ref DataTable transactionsData)
		{
			throw new NotImplementedException();
		}
	}
}
