// Stand-in for the platform's Welririx.UI.Web.CmdRemoveDropDownSelection: takes a choice (by value) out of a
// drop-down box.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdRemoveDropDownSelection : Welririx.UI.Web.Command
	{
		public CmdRemoveDropDownSelection(string dropDown, string value)
		{
			this.DropDown = dropDown;
			this.Value = value;
		}
		public string DropDown { get; private set; }
		public string Value { get; private set; }

		public override void Apply(Page page)
		{
			DropDownBox box = page.FindWelririxControl(DropDown) as DropDownBox;
			if (box == null) return;
			foreach (System.Web.UI.Control c in box.Controls)
			{
				DropDownItem item = c as DropDownItem;
				if (item != null && (item.Value ?? item.Text) == Value) item.Visible = false;
			}
		}
	}
}
