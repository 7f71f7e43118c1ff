// Stand-in for the platform's CDR fee payments: a payment made to an application's fees, its status (awaiting
// confirmation, paid, voided, reversed) and the part of it that no fee took (its overpayment).
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	[ComponentTable("FeePayment", "PaymentKey")]
	public class FeePayment : Component, IFeePayment
	{
		public int PaymentKey { get; set; }
		public int Application { get; set; }
		public decimal PaymentAmount { get; set; }
		public decimal Overpayment { get; set; }
		public PaymentStatus PaymentStatus { get; set; }
		public string PaymentMethod { get; set; }
		public DateTime PaymentDate { get; set; }
		public string Comments { get; set; }

		/// <summary>Stores the payment as a new row.</summary>
		public Result Add()
		{
			PaymentKey = 0;
			return Insert();
		}
	}

	/// <summary>The payments of an application.</summary>
	public class FeePaymentCollection : ComponentCollection
	{
		public int Application { get; set; }
	}
}
