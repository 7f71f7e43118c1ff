// Stand-in for the platform's Welririx.Search.SearchApplet: the base of search and look-up applets. The bound
// search fields of its view (edit boxes, drop-downs, check boxes and ranges) become filters on the entity that
// its result grid binds; the grid lists the matching rows with its columns' binds and keys.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.Search
{
	public class SearchApplet : VisualApplet
	{
		private const string FixedWheresKey = "SearchApplet.Wheres";
		private const string Package = "CDR.TradeLicense";

		public SearchApplet()
		{
		}

		public virtual string DefaultTitle { get; set; }

		public virtual Result InitView(bool modal, string pageUrl)
		{
			return SetViewPage(pageUrl);
		}
		public virtual Result InitView(bool modal, bool showCriteria, object pageUrl)
		{
			return SetViewPage((string)pageUrl);
		}
		/// <summary>A search whose every query also applies the given filters.</summary>
		public virtual Result InitView(bool modal, bool showCriteria, string pageUrl, DBOperativeCollection wheres)
		{
			SaveStateValue(FixedWheresKey, wheres);
			return SetViewPage(pageUrl);
		}
		public virtual Result InitView(bool modal, string pageUrl, DBOperativeCollection wheres)
		{
			return InitView(modal, true, pageUrl, wheres);
		}

		/// <summary>The grid that lists the results: the first one that binds an entity.</summary>
		protected ControlDef ResultGrid
		{
			get
			{
				foreach (ControlDef c in ViewControls)
				{
					if (c.Type == "Grid" && !string.IsNullOrEmpty(c.Bind) && c.Bind.IndexOf('.') < 0) return c;
				}
				return null;
			}
		}

		/// <summary>The filters of the search fields that have a value.</summary>
		protected virtual DBOperativeCollection Criteria()
		{
			DBOperativeCollection ops = new DBOperativeCollection();
			foreach (ControlDef c in ViewControls)
			{
				if (string.IsNullOrEmpty(c.Bind) || c.Type == "Grid" || c.Type == "GridColumn") continue;
				object v = VContext.ControlValues[c.DecoratedName];
				string op = c.Attr("Operator");
				if (c.Type == "SearchRange")
				{
					SearchRange r = v as SearchRange;
					if (r == null) continue;
					DateTime d;
					if (DateTime.TryParse(r.From, out d)) ops.Add(new IDOperativeByCommonID(Package, c.Bind, ComparisonOperator.GreaterThanOrEqual, d));
					if (DateTime.TryParse(r.To, out d)) ops.Add(new IDOperativeByCommonID(Package, c.Bind, ComparisonOperator.LessThanOrEqual, d.AddDays(1).AddSeconds(-1)));
				}
				else if (c.Type == "CheckBox")
				{
					if (v is bool && (bool)v) ops.Add(new IDOperativeByCommonID(Package, c.Bind, ComparisonOperator.Equal, true));
				}
				else if (v != null && v.ToString().Trim().Length > 0)
				{
					ComparisonOperator cmp = op != null ? (ComparisonOperator)Enum.Parse(typeof(ComparisonOperator), op)
						: c.Type == "DropDownBox" ? ComparisonOperator.Equal : ComparisonOperator.Contains;
					ops.Add(new IDOperativeByCommonID(Package, c.Bind, cmp, v.ToString().Trim()));
				}
			}
			return ops;
		}

		/// <summary>Runs the search with the search fields' filters.</summary>
		public virtual Result PerformSearch()
		{
			return PerformSearchAddingWhereOps(new DBOperativeCollection());
		}

		/// <summary>Runs the search with the search fields' filters and the given ones.</summary>
		public virtual Result PerformSearchAddingWhereOps(DBOperativeCollection extra)
		{
			DBOperativeCollection wheres = Criteria();
			if (extra != null)
			{
				foreach (DBOperative op in extra) wheres.Add(op);
			}
			return PerformSearch(wheres, false);
		}

		/// <summary>Queries the result grid's entity with the filters (and those given to InitView) and lists the rows.</summary>
		protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			ControlDef grid = ResultGrid;
			if (grid == null) return Result.NoDataFound;
			ComponentMeta root = ComponentMeta.ForTable(grid.Bind);
			if (root == null) return new Result(-1, ResultSeverity.Error, "No entity " + grid.Bind);
			DBOperativeCollection all = new DBOperativeCollection();
			foreach (DBOperative op in wheres) all.Add(op);
			DBOperativeCollection fixedWheres = GetStateValue(FixedWheresKey) as DBOperativeCollection;
			if (fixedWheres != null)
			{
				foreach (DBOperative op in fixedWheres) all.Add(op);
			}
			GridState g = ControlBinding.NewGridState(grid);
			ComponentQuery q = new ComponentQuery(root);
			string where = q.Where(all);
			List<string> cols = new List<string>();
			List<string> names = new List<string>();
			List<Type> types = new List<Type>();
			foreach (GridColumn c in g.Columns)
			{
				if (c.Bind == null || !c.Bind.StartsWith(root.Table + ".")) continue;
				System.Reflection.PropertyInfo prop;
				cols.Add(q.Column(c.Bind.Substring(root.Table.Length + 1), out prop));
				names.Add(c.Bind);
				types.Add(ComponentMeta.IsScalar(prop.PropertyType) ? prop.PropertyType : null);
			}
			// Each value also stands under its column's name in capitals ("LICENSETYPE"), as the rows of a view.
			int bound = cols.Count;
			for (int i = 0; i < bound; i++)
			{
				string col = cols[i].Substring(cols[i].IndexOf('.') + 1).Trim('"').ToUpperInvariant();
				if (!names.Contains(col))
				{
					cols.Add(cols[i]);
					names.Add(col);
					types.Add(types[i]);
				}
			}
			if (cols.Count == 0) return Result.NoDataFound;
			DataTable rows = DataStore.Query(q.Select(where, "DISTINCT " + string.Join(", ", cols.ToArray())), q.Args);
			DataTablePager page = new DataTablePager();
			foreach (string n in names) page.Columns.Add(n, typeof(object));
			foreach (DataRow r in rows.Rows)
			{
				// Values as their properties hold them: dates as dates, flags as true or false.
				object[] values = r.ItemArray;
				for (int i = 0; i < values.Length; i++)
				{
					if (types[i] != null && !(values[i] is DBNull)) values[i] = ComponentMeta.FromDb(values[i], types[i]);
				}
				page.Rows.Add(values);
			}
			Result res = LoadGridData(page, g);
			VContext.ControlValues[grid.DecoratedName] = g;
			return res;
		}

		/// <summary>Puts the rows into the grid.</summary>
		protected virtual Result LoadGridData(DataTablePager table, GridState gridState)
		{
			return gridState.AddData(table);
		}

		/// <summary>Empties the search fields and the result grid (except the controls OnClearingControlValue keeps).</summary>
		public virtual Result ForcedClearForm()
		{
			foreach (ControlDef c in ViewControls)
			{
				if (c.ID == null || OnClearingControlValue(c.DecoratedName, VContext.ControlValues[c.DecoratedName])) continue;
				object v = ControlBinding.DefaultValue(c);
				if (v != null) VContext.ControlValues[c.DecoratedName] = v;
			}
			return Result.Success;
		}

		/// <summary>Whether a control keeps its value when the form is cleared.</summary>
		protected virtual bool OnClearingControlValue(string sControlID, object objCurrentValue)
		{
			return false;
		}

		/// <summary>Runs when the applet ends.</summary>
		public virtual Result CleanUp()
		{
			return Result.Success;
		}

		protected override void Closing()
		{
			CleanUp();
		}

		/// <summary>Runs a method of the parent applet with one value.</summary>
		public virtual void CallParentDelegate(string method, object value)
		{
			if (ParentApplet != null) AppletHost.Invoke(ParentApplet, method, new object[] { value });
		}

		/// <summary>A look-up's Select: closes and hands the result grid's state, with the rows the user checked,
		/// to the parent's delegate.</summary>
		public virtual Result OnSelect()
		{
			ControlDef grid = ResultGrid;
			GridState g = grid == null ? null : VContext.ControlValues[grid.DecoratedName] as GridState;
			if (g == null || g.SelectedRows.Count == 0)
			{
				return OpenMessageBox("Select an entry in the list first.");
			}
			return CloseView(new object[] { g });
		}

		/// <summary>A look-up's Cancel: closes without handing anything back.</summary>
		public virtual Result OnCancel()
		{
			return CloseView(false);
		}
		/// <summary>The platform's generic look-up of a component: lists the rows of the entity the field names
		/// ("TradeStatusCode.Code"); the delegate gets the grid state with the chosen row.</summary>
		public virtual Result SystemPopupSearch(string component, string field, EventDelegate callback)
		{
			return CallChildApplet("Welririx.Search.SystemPopupSearchApplet", callback, field);
		}
	}
}
