// Stand-in for the platform's Welririx.UI.Web.Controls.GridState: the state of a grid between requests: its
// columns, its rows (a table whose columns are named by the grid columns' binds), and what the user selected,
// added, changed or deleted.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Welririx.Core;
using System;

namespace Welririx.UI.Web.Controls
{
	public class GridState
	{
		private readonly GridRowCollection selected = new GridRowCollection();
		private readonly GridRowCollection added = new GridRowCollection();
		private readonly GridRowCollection updated = new GridRowCollection();
		private readonly ArrayList deleted = new ArrayList();
		private readonly List<GridColumn> columns = new List<GridColumn>();
		private readonly Dictionary<string, Color> cellForeground = new Dictionary<string, Color>();
		private readonly Dictionary<DataRow, Color> rowForeground = new Dictionary<DataRow, Color>();

		public GridState(string id)
		{
			this.ID = id;
			this.Table = new DataTable();
			this.CanEdit = true;
		}

		public virtual string ID { get; private set; }
		public virtual List<GridColumn> Columns { get { return columns; } }
		/// <summary>The rows; a column of the table is named by the bind (or ID) of a grid column.</summary>
		public DataTable Table { get; private set; }
		/// <summary>The bind of the column that holds each row's key.</summary>
		public virtual string PrimaryColumn { get; set; }
		public virtual bool CanAdd { get; set; }
		public virtual bool CanDelete { get; set; }
		public virtual bool CanEdit { get; set; }
		public virtual string LastZoomColumn { get; set; }
		public virtual DataTable SubDataSource { get; set; }
		public virtual GridRowCollection SelectedRows { get { return selected; } }
		public virtual GridRowCollection AddedRows { get { return added; } }
		public virtual GridRowCollection UpdatedRows { get { return updated; } }
		/// <summary>A copy, so that a loop over it may refresh the grid.</summary>
		public virtual ArrayList DeletedKeys { get { return new ArrayList(deleted); } }
		/// <summary>Row colours and styles set by the applet, by row key.</summary>
		public Dictionary<string, Color> RowForeground = new Dictionary<string, Color>();

		/// <summary>The key of the first selected row.</summary>
		public virtual object SelectedKey
		{
			get { return selected.Count == 0 ? null : KeyOf(selected[0]); }
		}

		public object KeyOf(GridRow row)
		{
			if (row == null) return null;
			GridCell c = PrimaryColumn == null ? null : row.Cells[PrimaryColumn];
			if (c == null) foreach (GridCell first in row.Cells) { c = first; break; }
			return c == null ? null : c.Value;
		}

		public GridColumn Column(string bind)
		{
			foreach (GridColumn c in columns)
			{
				if (c.Bind == bind || c.ID == bind) return c;
			}
			return null;
		}

		/// <summary>The row at an index of the table, as the applet sees a row.</summary>
		public GridRow Row(int index)
		{
			GridRow row = new GridRow(index);
			DataRow r = Table.Rows[index];
			foreach (DataColumn dc in Table.Columns)
			{
				GridColumn col = Column(dc.ColumnName) ?? new GridColumn(dc.ColumnName, dc.ColumnName, dc.ColumnName);
				row.Cells.Add(new GridCell(col, r[dc] is DBNull ? null : r[dc]));
			}
			return row;
		}

		/// <summary>Marks the rows at these indexes deleted (their keys go to DeletedKeys).</summary>
		public void Delete(params int[] indexes)
		{
			deleted.Clear();
			foreach (int i in indexes)
			{
				if (i >= 0 && i < Table.Rows.Count) deleted.Add(KeyOf(Row(i)));
			}
		}

		/// <summary>Replaces the rows with those of a table (its columns keep their names); the sub-rows go.</summary>
		public virtual Result AddData(DataTable data)
		{
			Table = data == null ? new DataTable() : data.Copy();
			SubDataSource = null;
			selected.Clear();
			cellForeground.Clear();
			rowForeground.Clear();
			return Result.Success;
		}
		public virtual void AddData(object data)
		{
			AddData(data as DataTable);
		}
		public virtual void ClearData()
		{
			Table.Rows.Clear();
			selected.Clear();
		}
		public virtual Result ClearSelections()
		{
			selected.Clear();
			return Result.Success;
		}
		/// <summary>Forgets what the user selected, added, changed and deleted.</summary>
		public virtual Result Refresh(bool reload)
		{
			selected.Clear();
			added.Clear();
			updated.Clear();
			deleted.Clear();
			return Result.Success;
		}
		public virtual Result AcceptEdits()
		{
			return Refresh(false);
		}
		public virtual void SetCellValue(string key, object value, int column)
		{
			throw new NotImplementedException();
		}
		/// <summary>Colours the text of a cell: the row with this key (the PrimaryColumn's value), the column with this ID.</summary>
		public virtual void SetCellForeground(string key, string column, Color color)
		{
			cellForeground[key + "|" + column] = color;
		}
		/// <summary>Colours the text of a row (of the table or of SubDataSource).</summary>
		public virtual void SetRowForeground(DataRow row, Color color)
		{
			rowForeground[row] = color;
		}
		/// <summary>The colour set for a cell, else for its row; null when none is.</summary>
		public Color? Foreground(DataRow row, GridColumn column)
		{
			Color c;
			string key = PrimaryColumn != null && row.Table.Columns.Contains(PrimaryColumn) ? Convert.ToString(row[PrimaryColumn]) : null;
			if (key != null && cellForeground.TryGetValue(key + "|" + column.ID, out c)) return c;
			if (rowForeground.TryGetValue(row, out c)) return c;
			return null;
		}
		/// <summary>The rows of SubDataSource that belong to a row: those with its value in the PrimaryColumn.</summary>
		public List<DataRow> SubRows(DataRow row)
		{
			List<DataRow> rows = new List<DataRow>();
			if (SubDataSource == null || PrimaryColumn == null || !row.Table.Columns.Contains(PrimaryColumn) || !SubDataSource.Columns.Contains(PrimaryColumn)) return rows;
			foreach (DataRow sub in SubDataSource.Rows)
			{
				if (Equals(Convert.ToString(sub[PrimaryColumn]), Convert.ToString(row[PrimaryColumn]))) rows.Add(sub);
			}
			return rows;
		}

		public class GridCell
		{
			public GridCell(GridColumn column, object value)
			{
				this.Column = column;
				this.Value = value;
			}
			public virtual GridColumn Column { get; private set; }
			public virtual object Value { get; set; }
		}

		public class GridRow
		{
			private readonly GridCellCollection cells = new GridCellCollection();

			public GridRow(int index)
			{
				this.Index = index;
			}
			/// <summary>The row's index in the grid's table; -1 for a row the user added.</summary>
			public int Index { get; private set; }
			public virtual GridCellCollection Cells { get { return cells; } }
		}

		public class GridRowCollection : CollectionBase
		{
			public virtual GridRow this[int index] { get { return (GridRow)List[index]; } }
			public void Add(GridRow row)
			{
				List.Add(row);
			}
		}

		public class GridCellCollection : IEnumerable
		{
			private readonly List<GridCell> cells = new List<GridCell>();

			/// <summary>The cell of the column with this bind (or ID); null when there is none.</summary>
			public virtual GridCell this[string bind]
			{
				get { return cells.Find(c => c.Column.Bind == bind) ?? cells.Find(c => c.Column.ID == bind); }
			}
			public int Count { get { return cells.Count; } }
			public void Add(GridCell cell)
			{
				cells.Add(cell);
			}
			public virtual IEnumerator GetEnumerator()
			{
				return cells.GetEnumerator();
			}
		}
	}
}
