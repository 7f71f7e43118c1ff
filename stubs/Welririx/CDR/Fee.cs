// Stand-in for the platform's CDR fees: a fee of an application (its description, value times quantity as the
// amount, what has been paid of it, its status); a deposit fee holds what was paid of it as its deposit balance.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class Fee : Component
	{
		public const string Unpaid = "Unpaid";
		public const string Paid = "Paid";
		public const string Waived = "Waived";
		public const string Refunded = "Refunded";
		public const string Cleared = "Cleared";

		public int FeeKey { get; set; }
		public int Application { get; set; }
		public string Description { get; set; }
		public decimal Value { get; set; }
		public decimal Quantity { get; set; }
		public decimal Amount { get; set; }
		public decimal AmountPaid { get; set; }
		public bool IsDeposit { get; set; }
		public decimal DepositBalance { get; set; }
		public string FeeStatus { get; set; }
		public string AppliedBy { get; set; }
		public DateTime AppliedDate { get; set; }

		/// <summary>What is still to pay; nothing for a waived fee.</summary>
		public decimal Balance
		{
			get { return FeeStatus == Waived ? 0 : Math.Max(0, Amount - AmountPaid); }
		}

		/// <summary>Stores the fee as a new row.</summary>
		public Result Add()
		{
			FeeKey = 0;
			return Insert();
		}

		/// <summary>Paid when nothing is left to pay, else unpaid (a waived, refunded or cleared fee keeps its status).</summary>
		public void SetPaidStatus()
		{
			if (FeeStatus.Length == 0 || FeeStatus == Unpaid || FeeStatus == Paid)
			{
				FeeStatus = AmountPaid >= Amount ? Paid : Unpaid;
			}
		}
	}

	/// <summary>The fees of an application (Application set), or its deposit fees (IsDeposit set too).</summary>
	public class FeeCollection : ComponentCollection, IFeeCollection
	{
		public int Application { get; set; }
		public bool IsDeposit { get; set; }
	}
}
