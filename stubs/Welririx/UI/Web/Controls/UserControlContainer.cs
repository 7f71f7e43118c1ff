// Stand-in for the platform's Welririx.UI.Web.Controls.UserControlContainer: shows a user control: the one the
// applet swapped into it, else its RemoteSource; a child applet attached to it shows its own view here.
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using System;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class UserControlContainer : WebControl
	{
		/// <summary>A container with inline controls (a naming container such as SearchEdit) loads nothing.</summary>
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual object AppletId { get; set; }
		public virtual string AppletMoniker { get; set; }
		public virtual string RemoteSource { get; set; }
		/// <summary>The child applet whose view this container shows, if any.</summary>
		public VisualApplet ChildApplet { get; private set; }
		/// <summary>The user control shown in the container, if any.</summary>
		public string LoadedSource { get; private set; }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Page page = Page as Page;
			VisualApplet a = page == null ? null : page.HostedApplet;
			if (a == null) return;
			for (Control p = Parent; p != null; p = p.Parent)
			{
				UserControlContainer u = p as UserControlContainer;
				if (u != null && u.ChildApplet != null)
				{
					a = u.ChildApplet;
					break;
				}
			}
			string name = ClientID;
			string source = null;
			foreach (VisualDelegate d in a.ChildDelegates)
			{
				if (d.Container != null && a.GetDecoratedName(d.Container) == name)
				{
					ChildApplet = AppletHost.Get(d.AppletID);
					source = ChildApplet == null ? null : ChildApplet.ViewPage;
				}
			}
			if (source == null && ID == AppletHost.HostContainer && Parent == page) source = a.ViewPage;
			if (source == null && !a.Swaps.TryGetValue(name, out source)) source = RemoteSource;
			if (!string.IsNullOrEmpty(source) && (Controls.Count == 0 || ChildApplet != null || a.Swaps.ContainsKey(name)))
			{
				Show(source);
			}
		}

		/// <summary>A child applet started for this container while the page loaded shows its view now.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			VisualApplet a = ChildApplet == null ? ControlSupport.AppletOf(this) : null;
			if (a == null) return;
			foreach (VisualDelegate d in a.ChildDelegates.ToArray())
			{
				VisualApplet child = d.Container != null && a.GetDecoratedName(d.Container) == ClientID ? AppletHost.Get(d.AppletID) : null;
				if (child != null && child.ViewPage != null)
				{
					ChildApplet = child;
					Show(child.ViewPage);
				}
			}
		}

		/// <summary>Shows a child applet's view in the container.</summary>
		internal void ShowChild(VisualApplet child)
		{
			ChildApplet = child;
			Show(child.ViewPage);
		}

		/// <summary>Shows a user control in the container.</summary>
		internal void Show(string source)
		{
			if (Page == null || source == LoadedSource) return;
			Controls.Clear();
			Controls.Add(Page.LoadControl("~" + source));
			LoadedSource = source;
		}

		/// <summary>Loads its RemoteSource now (set while the page loads).</summary>
		public virtual void PreLoad(VisualContext vContext)
		{
			Show(RemoteSource);
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<div id=\"" + ClientID + "\">");
			RenderChildren(w);
			w.Write("</div>");
		}
	}
}
