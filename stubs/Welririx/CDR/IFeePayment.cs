// Stand-in for the platform's Welririx.CDR.IFeePayment (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface IFeePayment : IComponent
	{
		decimal PaymentAmount { get; }
		int PaymentKey { get; set; }
		PaymentStatus PaymentStatus { get; }
	}
}
