// Stand-in for the platform's Welririx.CDR.IApplication: the CDR application behind a licence, which holds its
// billing account, fees, payments and attachments.
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR
{
	public interface IApplication : IComponent
	{
		int ApplicationKey { get; set; }
		int Account { get; }
		IComponentCollection Fees { get; }
		IComponentCollection ApplicationAttachments { get; }
		IComponentCollection FeePayments { get; }
		IComponentCollection Payments { get; }
		bool ProcessCollectionsRecursively { set; }
		decimal TotalDeposits { get; }
		decimal TotalOverpayments { get; }
		decimal TotalUnpaidFees { get; }
		Result CheckBeforeChangingBillingAccount();
		Result LoadFeeTransactionsBilling(ref DataTable transactionsData);
	}
}
