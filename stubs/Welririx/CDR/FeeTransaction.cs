// Stand-in for the platform's CDR fee transactions: one row for each thing done to an application's fees and
// payments (a fee assessed, paid, refunded, waived or adjusted; a payment voided or reversed; a balance refunded,
// transferred or cleared), with its amount, date, reason and who did it.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class FeeTransaction : Component
	{
		public int FeeTransactionKey { get; set; }
		public int Application { get; set; }
		public Fee Fee { get; set; }
		public FeePayment Payment { get; set; }
		public string TransactionType { get; set; }
		public decimal Amount { get; set; }
		public DateTime TransactionDate { get; set; }
		public string Reason { get; set; }
		public string EnteredBy { get; set; }

		/// <summary>Stores the transaction as a new row.</summary>
		public Result Add()
		{
			FeeTransactionKey = 0;
			return Insert();
		}
	}

	/// <summary>The fee transactions of an application, in the order they were made.</summary>
	public class FeeTransactionCollection : ComponentCollection
	{
		public int Application { get; set; }
		/// <summary>Set to list only the transactions of one payment.</summary>
		public int Payment { get; set; }
	}
}
