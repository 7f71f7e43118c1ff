// Stand-in for the platform's template setup of a product family (Welririx.CDR.TemplateSetup): which tab its start
// page opens on and whether confirmations are sent; keyed by the family.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	[ComponentTable("TemplateSetup", "ProductFamily")]
	public class TemplateSetup : Component, ITemplateSetup
	{
		public CDRProductFamily ProductFamily { get; set; }
		public CDRStartTab StartTab { get; set; }
		public bool IsAutomaticConfirmationOn { get; set; }

		CDRProductFamily ITemplateSetup.PrimaryKey
		{
			set { ProductFamily = value; }
		}
	}
}
