// Stand-in for the platform's Welririx.CDR.ITemplateSetup (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface ITemplateSetup : IComponent
	{
		bool IsAutomaticConfirmationOn { get; }
		CDRProductFamily PrimaryKey { set; }
		CDRStartTab StartTab { get; }
		Result LoadByKey();
	}
}
