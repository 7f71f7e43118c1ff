// Stand-in for the platform's Welririx.CDR.ICommonApplicationType (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface ICommonApplicationType : IComponent
	{
		CDRRespAccountHolder RespAccountHolder { get; set; }
		Result Load();
		object AccountType { get; }
	}
}
