// Stand-in for the platform's Welririx.CDR.BillingAccountChangeTransferType (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum BillingAccountChangeTransferType
	{
		None,
		NoTransfer,
		TransferBillingAccountWithFees,
		TransferBillingAccountWithoutFees,
		TransferBillingAccountWithUnpaidFees,
		TransferForceZeroBalance,
		TransferUnpaidBalance
	}
}
