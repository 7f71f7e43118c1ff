// Stand-in for the platform's Welririx.Billing.IAccount (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.Billing
{
	public interface IAccount : IComponent
	{
		int AccountKey { set; }
		string Number { get; }
		Result LoadByKey();
	}
}
