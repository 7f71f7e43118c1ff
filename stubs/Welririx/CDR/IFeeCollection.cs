// Stand-in for the platform's Welririx.CDR.IFeeCollection (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface IFeeCollection : IComponentCollection
	{
		int Application { set; }
		int Count { get; }
		Result Load();
	}
}
