// Stand-in for the platform's Welririx.UI.Web.InfoViewerApplet: an applet that shows one record of a component. It
// remembers the record it was opened on (and the grid of the parent it was opened from, to step to the next or
// previous row of it), stores the rows added, changed and deleted in its grids, and saves its components.
using System.Collections;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.UI.Web
{
	public class InfoViewerApplet : Welririx.UI.Web.VisualApplet
	{
		private const string InitValKey = "InfoViewerInitVal";
		private const string ComponentNameKey = "InfoViewerComponentName";
		private const string GridNameKey = "InfoViewerGridName";
		private const string RowKey = "InfoViewerRow";

		public virtual PageValidationMode PageValidationMode { get; set; }

		/// <summary>Remembers the record the viewer shows: its key and the CompList ID of its component; when the
		/// parent opened it from a row of a grid, that grid and row, for next and previous.</summary>
		public virtual Result InitInfoViewer(object key, string componentName)
		{
			SaveStateValue(InitValKey, key);
			SaveStateValue(ComponentNameKey, componentName);
			string source = ParentApplet == null ? null : ParentApplet.VContext.SourceID;
			GridState grid = source == null ? null : ParentApplet.VContext.ControlValues[source] as GridState;
			if (grid != null && grid.SelectedRows.Count > 0)
			{
				SaveStateValue(GridNameKey, source);
				SaveStateValue(RowKey, grid.SelectedRows[0].Index);
			}
			return Result.Success;
		}

		/// <summary>Shows the record of the next row of the parent's grid.</summary>
		public virtual Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			return StepInfoViewer(1);
		}
		/// <summary>Shows the record of the previous row of the parent's grid.</summary>
		public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			return StepInfoViewer(-1);
		}
		/// <summary>The viewer page's next and previous buttons.</summary>
		public Result OnInfoViewerNext()
		{
			return InfoNextButtonClicked(null, false);
		}
		public Result OnInfoViewerPrevious()
		{
			return InfoPreviousButtonClicked(null, false);
		}
		/// <summary>Whether the viewer was opened from a grid row, so that it can step through the grid.</summary>
		public bool CanStepInfoViewer
		{
			get { return GetStateValue(GridNameKey) != null; }
		}

		private Result StepInfoViewer(int step)
		{
			string gridName = GetStateValue<string>(GridNameKey);
			GridState grid = gridName == null || ParentApplet == null ? null : ParentApplet.VContext.ControlValues[gridName] as GridState;
			Component component = CompList.GetByID(GetStateValue<string>(ComponentNameKey)) as Component;
			if (grid == null || component == null) return Result.NoDataFound;
			int row = GetStateValue<int>(RowKey) + step;
			if (row < 0 || row >= grid.Table.Rows.Count) return Result.NoDataFound;
			object key = grid.KeyOf(grid.Row(row));
			SaveStateValue(RowKey, row);
			SaveStateValue(InitValKey, key);
			component.Clear();
			component.PrimaryKey = key;
			return component.LoadByKey();
		}

		/// <summary>Runs a method of the parent applet.</summary>
		public virtual Result CallParentDelegate(string method)
		{
			if (ParentApplet == null) return Result.NoDataFound;
			return AppletHost.Invoke(ParentApplet, method, new object[0]);
		}

		/// <summary>Saves the stored components of CompList.</summary>
		public virtual Result DefaultSaveRule()
		{
			Result res = Result.Success;
			foreach (DictionaryEntry e in CompList)
			{
				Component stored = e.Value as Component;
				if (stored != null && stored.HasKey && stored.IsLoaded) res += stored.Update();
			}
			return res;
		}

		#region grid rows

		/// <summary>Stores the rows added to a grid as new items of the collection it binds, each referring to the
		/// collection's owner.</summary>
		protected virtual Result AddGridRows(GridState grid)
		{
			Result res = Result.Success;
			ComponentCollection coll = BoundCollection(grid);
			if (coll == null) return Result.NoDataFound;
			Type itemType = ComponentCollection.ItemMetaOf(coll.GetType()).Type;
			foreach (GridState.GridRow row in grid.AddedRows)
			{
				Component item = (Component)ServerApplication.NewInstance(itemType);
				item.CurrentUser = CurrentUser;
				PropertyInfo owner = coll.Owner == null ? null : ComponentCollection.OwnerReference(ComponentMeta.For(itemType), coll.Owner.GetType());
				if (owner != null) owner.SetValue(item, coll.Owner, null);
				SetCells(item, row);
				res += item.InsertRow();
			}
			// The grid's field of a new row starts empty again.
			foreach (object field in new ArrayList(VContext.ControlValues.Keys))
			{
				if (((string)field).StartsWith(grid.ID + "$new$")) VContext.ControlValues.Remove(field);
			}
			coll.Reset();
			grid.Refresh(true);
			return res;
		}

		/// <summary>Stores the changed cells of the rows updated in a grid.</summary>
		protected virtual Result UpdateGridRows(GridState grid)
		{
			Result res = Result.Success;
			ComponentCollection coll = BoundCollection(grid);
			if (coll == null) return Result.NoDataFound;
			foreach (GridState.GridRow row in grid.UpdatedRows)
			{
				Component item = coll.FindByKey(grid.KeyOf(row)) as Component;
				if (item == null) continue;
				SetCells(item, row);
				res += item.Update();
			}
			coll.Reset();
			grid.Refresh(true);
			return res;
		}

		/// <summary>Removes the items of the rows deleted in a grid.</summary>
		protected virtual Result DeleteGridRows(GridState gs)
		{
			Result res = Result.Success;
			ComponentCollection coll = BoundCollection(gs);
			if (coll == null) return Result.NoDataFound;
			foreach (object key in gs.DeletedKeys)
			{
				Component item = coll.FindByKey(key) as Component;
				if (item != null) res += item.DeleteStoredRow();
			}
			coll.Reset();
			gs.Refresh(true);
			return res;
		}

		/// <summary>The collection a grid binds ("ComponentID.Property").</summary>
		private ComponentCollection BoundCollection(GridState grid)
		{
			ControlDef def = grid == null ? null : FindControlDef(grid.ID);
			return def == null ? null : ControlBinding.Resolve(CompList, def.Bind) as ComponentCollection;
		}

		/// <summary>Sets the item's properties from the cells of a row (column binds "Entity.Property.Property").</summary>
		private static void SetCells(Component item, GridState.GridRow row)
		{
			foreach (GridState.GridCell cell in row.Cells)
			{
				string bind = cell.Column.Bind;
				int dot = bind == null ? -1 : bind.IndexOf('.');
				if (dot < 0 || cell.Value == null) continue;
				string path = bind.Substring(dot + 1);
				int last = path.LastIndexOf('.');
				object owner = last < 0 ? item : ControlBinding.Walk(item, path.Substring(0, last));
				if (owner == null || owner == ControlBinding.NoValue) continue;
				PropertyInfo p = ControlBinding.FindProperty(owner.GetType(), path.Substring(last + 1));
				if (p == null) continue;
				if (ComponentMeta.IsReference(p.PropertyType))
				{
					IComponent r = p.GetValue(owner, null) as IComponent;
					if (r != null) r.PrimaryKey = cell.Value;
				}
				else if (p.CanWrite)
				{
					p.SetValue(owner, ControlBinding.ConvertTo(cell.Value, p.PropertyType), null);
				}
			}
		}

		#endregion

		#region control attributes

		/// <summary>Sets a number attribute of a control (its height).</summary>
		public virtual Result SetControlAttribute(string p0, string p1, int p2)
		{
			return Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(p0), p1, p2.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		}
		/// <summary>Shows, hides, enables or disables a control.</summary>
		public virtual Result SetControlAttribute(string strDecoratedName, string p1, bool p2)
		{
			return Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(strDecoratedName), p1, p2));
		}
		/// <summary>Enables or disables a link label ("InfoViewerEnabled").</summary>
		public virtual void SetControlAttribute(string p0, string p1, string p2, bool hasAccess)
		{
			Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(p0), "enabled", hasAccess));
		}

		#endregion

		public virtual Result ToWindow(object p0)
		{
			throw new NotImplementedException();
		}
	}
}
