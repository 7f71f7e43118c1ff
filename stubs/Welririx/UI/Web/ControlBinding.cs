// Stand-in for the platform's data binding: a control's Bind ("ComponentID.Property.Property") names a component
// in the applet's CompList and a property path below it; a grid's Bind names a collection, its columns' binds
// ("Entity.Property", or a bare "Property") a property path below each item.
using System.Collections;
using System.Data;
using System.Globalization;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.UI.Web
{
	public static class ControlBinding
	{
		public static readonly object NoValue = new object();

		/// <summary>The value a control has before anything is bound or posted.</summary>
		public static object DefaultValue(ControlDef c)
		{
			switch (c.Type)
			{
				case "CheckBox":
					return c.Attr("Checked") == "true";
				case "EditBox":
				case "HTMLComments":
				case "DropDownBox":
					return Typed(c, c.Attr("Value") ?? "");
				case "Grid":
					return NewGridState(c);
				case "SearchRange":
					return SearchRange.Of(c.ID, "", "");
				default:
					return null;
			}
		}

		public static GridState NewGridState(ControlDef c)
		{
			GridState g = new GridState(c.DecoratedName);
			g.PrimaryColumn = c.Attr("PrimaryColumn");
			g.CanAdd = c.Attr("CanAdd") == "true";
			g.CanDelete = c.Attr("CanDelete") == "true";
			foreach (ControlDef col in c.Children)
			{
				if (col.Type == "GridColumn")
				{
					GridColumn gc = new GridColumn(col.ID, col.Attr("Title") ?? col.ID, col.Bind ?? col.ID);
					gc.HideAlways = col.Attr("HideAlways") == "true";
					gc.Zoom = col.Attr("Zoom");
					gc.PopupHandler = col.Attr("PopupHandler");
					g.Columns.Add(gc);
				}
			}
			foreach (GridColumn col in g.Columns)
			{
				g.Table.Columns.Add(col.Bind, typeof(object));
			}
			return g;
		}

		/// <summary>A value as the control holds it: a number for a numeric edit box, a date for a date one (DataType="Date", blank
		/// or unreadable: DateTime.MinValue), else the text.</summary>
		private static object Typed(ControlDef c, string text)
		{
			string type = c.Attr("DataType");
			if (type == "Long" || type == "Integer")
			{
				int n;
				if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
				return text.Trim().Length == 0 ? (object)0 : text;
			}
			if (type == "Date")
			{
				DateTime d;
				return DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
			}
			return text;
		}

		/// <summary>A posted value (form text, or for a grid the selected row indexes) as the control's value.</summary>
		public static object Posted(VisualApplet applet, ControlDef c, object raw)
		{
			if (c.Type == "CheckBox")
			{
				if (raw is bool) return raw;
				string s = Convert.ToString(raw);
				return s == "on" || s == "true" || s == "True";
			}
			if (c.Type == "SearchRange")
			{
				string[] bounds = raw as string[];
				return raw is SearchRange || bounds == null ? raw : SearchRange.Of(c.ID, bounds[0], bounds[1]);
			}
			if (c.Type == "Grid")
			{
				if (raw is GridState) return raw;
				GridState g = applet.VContext.ControlValues[c.DecoratedName] as GridState ?? NewGridState(c);
				g.Refresh(false);
				string s = Convert.ToString(raw);
				foreach (string part in s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					g.SelectedRows.Add(g.Row(int.Parse(part, CultureInfo.InvariantCulture)));
				}
				return g;
			}
			return raw is string ? Typed(c, (string)raw) : raw;
		}

		/// <summary>The rows a grid's edit fields post (see Grid): a new row ("grid$new$column") with a value, and the rows
		/// whose cells ("grid$row$column") changed; the other cells keep their values.</summary>
		public static void PostedRows(GridState g, IDictionary values)
		{
			GridState.GridRow added = new GridState.GridRow(-1);
			bool any = false;
			foreach (GridColumn col in g.Columns)
			{
				string v = Convert.ToString(values[g.ID + "$new$" + col.ID]);
				added.Cells.Add(new GridState.GridCell(col, v));
				any |= v.Trim().Length > 0;
			}
			if (any) g.AddedRows.Add(added);
			for (int i = 0; i < g.Table.Rows.Count; i++)
			{
				GridState.GridRow row = g.Row(i);
				bool changed = false;
				foreach (GridState.GridCell cell in row.Cells)
				{
					object v = values[g.ID + "$" + i + "$" + cell.Column.ID];
					if (v != null && (string)v != Format(cell.Value))
					{
						cell.Value = v;
						changed = true;
					}
				}
				if (changed) g.UpdatedRows.Add(row);
			}
		}

		/// <summary>The value of a bound control, read from the components; NoValue when the bind names nothing.</summary>
		public static object Read(VisualApplet applet, ControlDef c)
		{
			object v = Resolve(applet.CompList, c.Bind);
			if (v == NoValue) return NoValue;
			if (c.Type == "Grid")
			{
				return v is IEnumerable && !(v is string) ? GridOf(applet, c, (IEnumerable)v) : NoValue;
			}
			if (c.Type == "CheckBox") return v is bool && (bool)v;
			return Format(v);
		}

		/// <summary>A value as an edit box shows it; an empty date is blank, a date with a time shows it.</summary>
		public static string Format(object v)
		{
			if (v == null) return "";
			if (v is DateTime) return (DateTime)v == DateTime.MinValue ? "" : ((DateTime)v).ToString(((DateTime)v).TimeOfDay == TimeSpan.Zero ? "MM/dd/yyyy" : "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
			if (v is IComponentCode) return ((IComponentCode)v).Code;
			if (v is IComponent) return ComponentMeta.IsRealKey(((IComponent)v).PrimaryKey) ? Convert.ToString(((IComponent)v).PrimaryKey, CultureInfo.InvariantCulture) : "";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		private static GridState GridOf(VisualApplet applet, ControlDef c, IEnumerable items)
		{
			GridState g = NewGridState(c);
			foreach (object item in items)
			{
				DataRow r = g.Table.NewRow();
				foreach (GridColumn col in g.Columns)
				{
					string bind = col.Bind;
					int dot = bind.IndexOf('.');
					object v = Walk(item, dot < 0 ? bind : bind.Substring(dot + 1));
					r[col.Bind] = v == NoValue || v is IEnumerable && !(v is string) ? (object)DBNull.Value : v is IComponent ? Format(v) : v;
				}
				g.Table.Rows.Add(r);
			}
			GridState old = applet.VContext.ControlValues[c.DecoratedName] as GridState;
			if (old != null)
			{
				g.CanAdd = old.CanAdd;
				g.CanDelete = old.CanDelete;
				g.CanEdit = old.CanEdit;
			}
			return g;
		}

		/// <summary>The object a bind names: the component with the first segment's ID, then the properties.</summary>
		public static object Resolve(ComponentList list, string bind)
		{
			if (string.IsNullOrEmpty(bind)) return NoValue;
			int dot = bind.IndexOf('.');
			object root = list.GetByID(dot < 0 ? bind : bind.Substring(0, dot));
			if (root == null) return NoValue;
			return dot < 0 ? root : Walk(root, bind.Substring(dot + 1));
		}

		public static object Walk(object o, string path)
		{
			foreach (string part in path.Split('.'))
			{
				if (o == null) return NoValue;
				PropertyInfo p = FindProperty(o.GetType(), part);
				if (p == null || p.GetIndexParameters().Length > 0) return NoValue;
				o = p.GetValue(o, null);
			}
			return o;
		}

		/// <summary>A property by name: the class's, one mapped to a column of that name, or an interface's.</summary>
		public static PropertyInfo FindProperty(Type t, string name)
		{
			PropertyInfo p = typeof(Component).IsAssignableFrom(t) ? ComponentMeta.For(t).Property(name)
				: t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (p != null) return p;
			foreach (Type i in t.GetInterfaces())
			{
				p = i.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (p != null) return p;
			}
			return null;
		}

		/// <summary>Sets the property a bind names, converting the value to its type.</summary>
		public static void Write(VisualApplet applet, string bind, object value)
		{
			int dot = bind.LastIndexOf('.');
			if (dot < 0) return;
			object owner = Resolve(applet.CompList, bind.Substring(0, dot));
			if (owner == NoValue || owner == null) return;
			PropertyInfo p = FindProperty(owner.GetType(), bind.Substring(dot + 1));
			if (p == null) return;
			if (ComponentMeta.IsReference(p.PropertyType))
			{
				IComponent r = p.GetValue(owner, null) as IComponent;
				if (r is IComponentCode) ((IComponentCode)r).Code = Convert.ToString(value);
				else if (r != null) r.PrimaryKey = value;
				return;
			}
			if (p.CanWrite) p.SetValue(owner, ConvertTo(value, p.PropertyType), null);
		}

		public static object ConvertTo(object value, Type t)
		{
			if (value == null) return ComponentMeta.FromDb(null, t);
			if (t.IsInstanceOfType(value)) return value;
			string s = System.Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
			if (t == typeof(string)) return s;
			if (s.Length == 0) return ComponentMeta.FromDb(null, t);
			if (t == typeof(DateTime))
			{
				DateTime d;
				return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
			}
			if (t == typeof(bool)) return s == "on" || s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			try
			{
				return ComponentMeta.FromDb(s, t);
			}
			catch (FormatException)
			{
				return ComponentMeta.FromDb(null, t);
			}
		}
	}
}
