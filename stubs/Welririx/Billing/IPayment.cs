// Stand-in for the platform's Welririx.Billing.IPayment (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.Billing
{
	public interface IPayment : IComponent
	{
		decimal Amount { get; }
		int PaymentKey { get; }
		object PaymentStatus { get; }
	}
}
