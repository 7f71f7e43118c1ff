// Stand-in for the platform's Welririx.UI.Web.Controls.GridSubColumnBind: the columns of a grid's sub-rows (the rows
// of its SubDataSource under each row, linked by PrimaryColumn).
using System.Collections.Generic;
using System;

namespace Welririx.UI.Web.Controls
{
	public class GridSubColumnBind : GridColumn
	{
		private readonly List<GridColumn> columns = new List<GridColumn>();

		public GridSubColumnBind()
		{
		}
		public virtual List<GridColumn> Columns { get { return columns; } }
		public virtual string PrimaryColumn { get; set; }
		/// <summary>Adds the hidden column that carries each sub-row's style.</summary>
		public virtual void AddStyleColumn()
		{
			GridColumn style = new GridColumn("Style", "Style", "Style");
			style.HideAlways = true;
			Columns.Add(style);
		}
	}
}
