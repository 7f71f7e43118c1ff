// Stand-in for the platform's Welririx.UI.Web.Controls.SearchRange: a From and a To edit box that search a range
// of its bind. Its value in the applet is a SearchRange whose Items are the two edit boxes.
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class SearchRange : WebControl
	{
		private readonly ArrayList items = new ArrayList();

		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Label { get; set; }
		public virtual ArrayList Items { get { return items; } }

		/// <summary>A range value with its two bounds.</summary>
		public static SearchRange Of(string id, string from, string to)
		{
			SearchRange r = new SearchRange { ID = id };
			r.Items.Add(new EditBox { ID = id + "_From", Value = from ?? "" });
			r.Items.Add(new EditBox { ID = id + "_To", Value = to ?? "" });
			return r;
		}

		public string From { get { return items.Count > 0 ? ((EditBox)items[0]).Value : ""; } }
		public string To { get { return items.Count > 1 ? ((EditBox)items[1]).Value : ""; } }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			string name = ClientID;
			SearchRange v = ControlSupport.Value(this) as SearchRange;
			w.Write("<div class=\"field\"><label>" + ControlSupport.Html(Label ?? ID) + "</label> from <input type=\"text\" name=\"" + name + "$from\" value=\""
				+ ControlSupport.Html(v == null ? "" : v.From) + "\" /> to <input type=\"text\" name=\"" + name + "$to\" value=\"" + ControlSupport.Html(v == null ? "" : v.To) + "\" /></div>");
		}
	}
}
