// Stand-in for the platform's Welririx.UI.Web.Controls.Grid: a table of rows, a check box a row; buttons for the
// handlers the markup names (AddHandler, EditHandler, DeleteHandler) act on the checked rows; a grid with an
// EditHandler is edited in place (its posted cells become the GridState's AddedRows and UpdatedRows). Its state
// between requests is a GridState in the applet's control values.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using System;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class Grid : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Title { get; set; }
		public virtual string PrimaryColumn { get; set; }
		public virtual string AddHandler { get; set; }
		public virtual string EditHandler { get; set; }
		public virtual string DeleteHandler { get; set; }
		public virtual bool FollowsBottomEdge { get; set; }
		public virtual bool FollowsRightEdge { get; set; }
		public virtual bool UseBindForId { get; set; }

		/// <summary>The grid's state in the applet's control values.</summary>
		public virtual GridState State
		{
			get
			{
				VisualApplet a = ControlSupport.AppletOf(this);
				if (a == null) return null;
				GridState g = a.VContext.ControlValues[ClientID] as GridState;
				if (g == null)
				{
					ControlDef def = a.FindControlDef(ClientID);
					g = def != null ? ControlBinding.NewGridState(def) : new GridState(ClientID);
					a.VContext.ControlValues[ClientID] = g;
				}
				return g;
			}
		}
		/// <summary>Set from markup (read there, see ControlBinding.NewGridState, before the grid has an applet) or by the applet.</summary>
		public virtual bool CanAdd { get { return State.CanAdd; } set { if (State != null) State.CanAdd = value; } }
		public virtual bool CanDelete { get { return State.CanDelete; } set { if (State != null) State.CanDelete = value; } }
		public virtual bool CanEdit { get { return State.CanEdit; } set { if (State != null) State.CanEdit = value; } }
		public virtual List<GridColumn> Columns { get { return State.Columns; } }
		public virtual DataTable SubDataSource { get { return State.SubDataSource; } set { State.SubDataSource = value; } }

		public virtual Result AddData(DataTable data)
		{
			return State.AddData(data);
		}
		public virtual void AddData(object data)
		{
			State.AddData(data);
		}
		public virtual Result SetCellForeground(string key, string column, Color color)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRowBackground(string key, Color color)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRowForeground(string key, Color color)
		{
			throw new NotImplementedException();
		}
		public virtual void SetRowForeground(DataRow row, Color color)
		{
			State.SetRowForeground(row, color);
		}
		public virtual Result SetRowStyle(string key, bool bold, bool italic, bool underline)
		{
			throw new NotImplementedException();
		}

		/// <summary>The rows of SubDataSource under a row, with the sub-column's columns (else the grid's).</summary>
		private static void RenderSubRows(HtmlTextWriter w, GridState g, DataRow row, List<GridColumn> shown)
		{
			GridSubColumnBind sub = (GridSubColumnBind)g.Columns.Find(c => c is GridSubColumnBind);
			List<GridColumn> columns = sub == null ? shown : sub.Columns.FindAll(c => !c.HideAlways);
			foreach (DataRow r in g.SubRows(row))
			{
				w.Write("<tr class=\"subrow\"><td></td>");
				foreach (GridColumn c in columns)
				{
					string text = r.Table.Columns.Contains(c.Bind) ? ControlBinding.Format(r[c.Bind] is DBNull ? null : r[c.Bind]) : "";
					w.Write("<td" + ColorOf(g.Foreground(r, c)) + ">" + ControlSupport.Html(text) + "</td>");
				}
				w.Write("</tr>");
			}
		}

		private static string ColorOf(Color? color)
		{
			return color == null ? "" : " style=\"color:" + ColorTranslator.ToHtml(color.Value) + "\"";
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			GridState g = State;
			string name = ClientID;
			VisualApplet a = ControlSupport.AppletOf(this);
			w.Write("<div class=\"grid\" id=\"" + name + "_Outer\">");
			if (!string.IsNullOrEmpty(Title)) w.Write("<h4>" + ControlSupport.Html(Title) + "</h4>");
			w.Write("<input type=\"hidden\" name=\"" + name + "$present\" value=\"1\" /><table id=\"" + name + "\" border=\"1\"><tr><th></th>");
			List<GridColumn> shown = g.Columns.FindAll(c => !c.HideAlways && !(c is GridSubColumnBind));
			// A grid with an EditHandler is edited in place: its cells are edit fields, with a row for a new entry.
			bool editable = !string.IsNullOrEmpty(EditHandler) && g.CanEdit && Enabled;
			foreach (GridColumn c in shown)
			{
				w.Write("<th>" + ControlSupport.Html(c.Title ?? c.ID) + "</th>");
			}
			w.Write("</tr>");
			for (int i = 0; i < g.Table.Rows.Count; i++)
			{
				DataRow r = g.Table.Rows[i];
				bool selected = false;
				foreach (GridState.GridRow s in g.SelectedRows)
				{
					if (s.Index == i) selected = true;
				}
				w.Write("<tr><td><input type=\"checkbox\" name=\"" + name + "\" value=\"" + i + "\"" + (selected ? " checked=\"checked\"" : "") + " /></td>");
				foreach (GridColumn c in shown)
				{
					string text = g.Table.Columns.Contains(c.Bind) ? ControlBinding.Format(r[c.Bind] is DBNull ? null : r[c.Bind]) : "";
					w.Write("<td" + ColorOf(g.Foreground(r, c)) + ">");
					if (!string.IsNullOrEmpty(c.Zoom))
					{
						ControlSupport.SubmitButton(w, c.Zoom, name + "|" + i, text, true);
					}
					else if (editable)
					{
						w.Write("<input type=\"text\" name=\"" + name + "$" + i + "$" + c.ID + "\" value=\"" + ControlSupport.Html(text) + "\" />");
					}
					else
					{
						w.Write(ControlSupport.Html(text));
					}
					w.Write("</td>");
				}
				w.Write("</tr>");
				RenderSubRows(w, g, r, shown);
			}
			if (editable && !string.IsNullOrEmpty(AddHandler) && g.CanAdd)
			{
				w.Write("<tr><td>new</td>");
				foreach (GridColumn c in shown)
				{
					// A look-up (the column's PopupHandler) fills the field of the new row.
					string field = name + "$new$" + c.ID;
					object picked = a == null ? null : a.VContext.ControlValues[field];
					w.Write("<td><input type=\"text\" name=\"" + field + "\" value=\"" + ControlSupport.Html(ControlBinding.Format(picked)) + "\" />");
					if (!string.IsNullOrEmpty(c.PopupHandler)) ControlSupport.SubmitButton(w, c.PopupHandler, field, "...", true);
					w.Write("</td>");
				}
				w.Write("</tr>");
			}
			w.Write("</table>");
			// Messages about a cell ("grid!column"), each once.
			List<string> shownMessages = new List<string>();
			foreach (KeyValuePair<string, string> m in a == null ? new Dictionary<string, string>() : a.ValidationMessages)
			{
				if ((m.Key.StartsWith(ID + "!") || m.Key.StartsWith(name + "!")) && !shownMessages.Contains(m.Value))
				{
					shownMessages.Add(m.Value);
					w.Write(" <span class=\"validation\">" + ControlSupport.Html(m.Value) + "</span>");
				}
			}
			if (!string.IsNullOrEmpty(AddHandler) && g.CanAdd) ControlSupport.SubmitButton(w, AddHandler, name, "Add", Enabled);
			if (!string.IsNullOrEmpty(EditHandler) && g.CanEdit) ControlSupport.SubmitButton(w, EditHandler, name, "Update", Enabled);
			if (!string.IsNullOrEmpty(DeleteHandler) && g.CanDelete) ControlSupport.SubmitButton(w, DeleteHandler, name, "Delete", Enabled);
			w.Write("</div>");
		}
	}
}
