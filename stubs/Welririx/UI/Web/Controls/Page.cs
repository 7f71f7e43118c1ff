// Stand-in for the platform's Welririx.UI.Web.Controls.Page: a thin adapter between ASP.NET and the applet host.
// It finds its applet by the instance id in the URL (or starts the one its Applet names), passes a post's values
// and the clicked handler to the host, and either renders the applet's view or sends the browser to the view the
// applet shows next. Without a web request it is only the applet's list of client commands.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;
using System;

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		private VisualApplet hosted;
		private bool resolved;
		private bool redirecting;

		/// <summary>Whether the page sends the browser to another one instead of rendering.</summary>
		internal bool Redirecting { get { return redirecting; } }

		/// <summary>The class name of the applet the page starts when no instance id is given.</summary>
		public virtual string Applet { get; set; }
		public virtual string HeaderTitle { get; set; }

		/// <summary>The applet this page shows.</summary>
		public VisualApplet HostedApplet
		{
			get
			{
				if (!resolved && hosted == null && Context != null)
				{
					resolved = true;
					int id;
					if (int.TryParse(Request.QueryString["id"], out id)) hosted = AppletHost.Get(id);
					if (hosted == null && !string.IsNullOrEmpty(Applet)) hosted = AppletHost.Start(Applet);
					if (hosted != null) hosted.VContext.Page = this;
				}
				return hosted;
			}
			set { hosted = value; }
		}

		public virtual string ViewPage { get { return HostedApplet == null ? null : HostedApplet.ViewPage; } }
		public virtual CommandCollection Commands { get { return new CommandCollection(HostedApplet.Commands); } }

		public virtual Result AddCommand(Command command)
		{
			if (HostedApplet != null)
			{
				command.Owner = HostedApplet;
				HostedApplet.Commands.Add(command);
			}
			return Result.Success;
		}

		/// <summary>The URL that shows an applet's view.</summary>
		public static string UrlOf(VisualApplet a)
		{
			if (a == null || a.ViewPage == null) return "~/Default.aspx";
			string page = a.ViewPage.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? AppletHost.HostPage : a.ViewPage;
			return "~" + page + "?id=" + a.AppletID;
		}

		protected override void OnInit(EventArgs e)
		{
			EnableViewState = false;
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			VisualApplet a = HostedApplet;
			if (a == null)
			{
				Response.Redirect("~/Default.aspx");
				return;
			}
			string shown = a.ViewPage;
			ControlState(a, false);
			VisualApplet next;
			if (Request.HttpMethod == "POST")
			{
				string[] ev = (Request.Form["__event"] ?? "").Split('|');
				Hashtable values = new Hashtable();
				foreach (string key in Request.Form.AllKeys)
				{
					if (key == null || key.StartsWith("__")) continue;
					if (key.EndsWith("$from"))
					{
						string name = key.Substring(0, key.Length - "$from".Length);
						values[name] = new[] { Request.Form[key], Request.Form[name + "$to"] };
						continue;
					}
					if (key.EndsWith("$to")) continue;
					if (key.EndsWith("$present"))
					{
						string name = key.Substring(0, key.Length - "$present".Length);
						if (Request.Form[name] == null) values[name] = "";
						continue;
					}
					values[key] = Request.Form[key];
				}
				if (ev.Length > 2) values[ev[1]] = ev[2];
				AppletHost.Active = a;
				next = AppletHost.Post(a, values, ev[0], ev.Length > 1 ? ev[1] : null, false);
			}
			else
			{
				AppletHost.Active = a;
				next = a;
			}
			// The view is prepared on the page that shows it, with the controls swapped into it loaded.
			if (next == a && a.ViewPage == shown && a.SwapsShown() && IsViewOf(a))
			{
				next = AppletHost.Show();
			}
			if (next != a || a.ViewPage != shown || !a.SwapsShown() || !IsViewOf(a))
			{
				// The messages and commands wait for the page that the browser is sent to.
				redirecting = true;
				Response.Redirect(UrlOf(next), false);
				Context.ApplicationInstance.CompleteRequest();
			}
		}

		private bool IsViewOf(VisualApplet a)
		{
			if (a.ViewPage == null) return false;
			string path = Request.AppRelativeCurrentExecutionFilePath.TrimStart('~');
			string view = a.ViewPage.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? AppletHost.HostPage : a.ViewPage;
			return string.Equals(path, view, StringComparison.OrdinalIgnoreCase);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			VisualApplet a = HostedApplet;
			if (a == null || redirecting) return;
			// The state earlier commands gave the controls of this view, unless a new command changes it.
			List<string> changed = new List<string>();
			foreach (Command c in a.Commands) changed.Add(a.ViewPage + "|" + c.Key);
			foreach (KeyValuePair<string, Command> kept in a.KeptCommands)
			{
				if (kept.Key.StartsWith(a.ViewPage + "|") && !changed.Contains(kept.Key)) kept.Value.Apply(this);
			}
			foreach (Command c in a.Commands)
			{
				c.Apply(this);
			}
		}

		/// <summary>Puts the controls of the applet's view into this page when no web request shows it (the applet's
		/// own page object), so that FindControl finds them before the view is shown. Each is a bare control of its
		/// type with its ID, inside the containers its decorated name goes through; its value is the applet's.</summary>
		internal void Preload(VisualApplet a)
		{
			System.Web.HttpContext ctx = System.Web.HttpContext.Current;
			if (ctx != null && ctx.Handler == this) return;
			Dictionary<string, Control> parents = new Dictionary<string, Control>();
			parents[ViewModel.Prefix] = this;
			foreach (ControlDef def in a.ViewControls)
			{
				Type t = typeof(Page).Assembly.GetType(typeof(Page).Namespace + "." + def.Type);
				if (def.ID == null || t == null || !typeof(Control).IsAssignableFrom(t) || Find(this, def.DecoratedName) != null) continue;
				Control c = (Control)Activator.CreateInstance(t);
				c.ID = def.ID;
				PreloadedParent(parents, def.Container).Controls.Add(c);
				if (c is UserControlContainer) parents[def.DecoratedName + "_"] = c;
			}
		}

		/// <summary>The container of a decorated-name prefix ("_ctl0_SearchEdit_"), made when missing.</summary>
		private Control PreloadedParent(Dictionary<string, Control> parents, string prefix)
		{
			Control p;
			if (parents.TryGetValue(prefix, out p)) return p;
			string inner = prefix.Substring(0, prefix.Length - 1);
			UserControlContainer u = new UserControlContainer();
			u.ID = inner.Substring(inner.LastIndexOf('_') + 1);
			PreloadedParent(parents, inner.Substring(0, inner.LastIndexOf('_') + 1)).Controls.Add(u);
			parents[prefix] = u;
			return u;
		}

		private static readonly string[] KeptProperties = { "Visible", "Enabled", "Required", "ReadOnly", "GroupBoxTitle", "Title" };

		/// <summary>Keeps (save) or gives back the properties the applet set on the controls of its view: a page
		/// is built afresh from its markup on each request. A control under a hidden one keeps none.</summary>
		private void ControlState(VisualApplet a, bool save)
		{
			if (a.ViewPage == null) return;
			Stack<Control> todo = new Stack<Control>();
			todo.Push(this);
			while (todo.Count > 0)
			{
				Control c = todo.Pop();
				foreach (Control child in c.Controls) todo.Push(child);
				if (c.ID == null || c.GetType().Namespace != typeof(Page).Namespace || c is Page) continue;
				if (save && c.Parent != null && !c.Parent.Visible) continue;
				foreach (string name in KeptProperties)
				{
					System.Reflection.PropertyInfo p = c.GetType().GetProperty(name);
					if (p == null || !p.CanRead || !p.CanWrite) continue;
					string key = a.ViewPage + "|" + c.ClientID + "|" + name;
					object v;
					if (save) a.KeptControlState[key] = p.GetValue(c, null);
					else if (a.KeptControlState.TryGetValue(key, out v)) p.SetValue(c, v, null);
				}
			}
		}

		/// <summary>The Welririx control with this decorated name or ID.</summary>
		public Control FindWelririxControl(string name)
		{
			Control c = Find(this, name);
			if (c == null && name != null && name.StartsWith(ViewModel.Prefix))
			{
				c = Find(this, name.Substring(name.LastIndexOf('_') + 1));
			}
			return c;
		}

		/// <summary>The Welririx control whose decorated name is exactly this one (a swap's container).</summary>
		public Control FindByClientID(string name)
		{
			Stack<Control> todo = new Stack<Control>();
			todo.Push(this);
			while (todo.Count > 0)
			{
				Control c = todo.Pop();
				if (c.ID != null && c != this && c.ClientID == name) return c;
				foreach (Control child in c.Controls) todo.Push(child);
			}
			return null;
		}

		private static Control Find(Control parent, string name)
		{
			foreach (Control c in parent.Controls)
			{
				if (c.ID != null && (c.ID == name || c.ClientID == name)) return c;
				Control found = Find(c, name);
				if (found != null) return found;
			}
			return null;
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (redirecting) return;
			VisualApplet a = HostedApplet;
			w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>" + ControlSupport.Html(HeaderTitle ?? "Trade License") + "</title></head><body>");
			w.Write("<p><a href=\"" + ResolveUrl("~/Default.aspx") + "\">Home</a></p>" + (string.IsNullOrEmpty(HeaderTitle) ? "" : "<h2>" + ControlSupport.Html(HeaderTitle) + "</h2>"));
			if (a != null)
			{
				foreach (string m in a.Messages)
				{
					w.Write("<div class=\"message\">" + ControlSupport.Html(m) + "</div>");
				}
				w.Write("<form method=\"post\" action=\"" + ResolveUrl(UrlOf(a)) + "\">");
				if (a.Question != null)
				{
					// A question's buttons answer it (OnMessageBoxAnswer): "Ok" for Yes or OK, "Cancel" for No or Cancel.
					bool yesNo = a.Question.Buttons == CmdShowMessageBox.MessageBoxButton.YesNo;
					ControlSupport.SubmitButton(w, "OnMessageBoxAnswer", "__answer|Ok", yesNo ? "Yes" : "OK", true);
					ControlSupport.SubmitButton(w, "OnMessageBoxAnswer", "__answer|Cancel", yesNo ? "No" : "Cancel", true);
				}
			}
			RenderChildren(w);
			if (a != null)
			{
				w.Write("</form>");
				a.Messages.Clear();
				foreach (Command c in a.Commands)
				{
					if (c.Key != null) a.KeptCommands[a.ViewPage + "|" + c.Key] = c;
				}
				a.Commands.Clear();
				ControlState(a, true);
			}
			w.Write("</body></html>");
		}
	}
}
