// Stand-in for the platform's Welririx.UI.Web.Controls.GridSubColumnBind: the columns of a grid's sub-rows.
using System;
using System.Collections.Generic;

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
		public virtual void AddStyleColumn()
		{
			throw new NotImplementedException();
		}
	}
}
