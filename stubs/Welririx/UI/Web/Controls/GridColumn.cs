// Stand-in for the platform's Welririx.UI.Web.Controls.GridColumn: a column of a grid, bound to a property path of
// each row ("Entity.Property"); with Zoom, each of its cells runs that applet method for its row.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class GridColumn : Control
	{
		public GridColumn()
		{
		}
		public GridColumn(string id, string title, string bind)
		{
			this.ID = id;
			this.Title = title;
			this.Bind = bind;
		}
		public virtual string Bind { get; set; }
		public virtual string Title { get; set; }
		public virtual DataType DataType { get; set; }
		public virtual bool HideAlways { get; set; }
		public virtual bool UseHTMLEditor { get; set; }
		public virtual System.Web.UI.WebControls.Unit Width { get; set; }
		public virtual string Zoom { get; set; }
		public virtual string ZoomColumn { get; set; }
		public virtual string ZoomDelegate { get; set; }
		/// <summary>The applet method of the look-up button of the column's field in a grid edited in place.</summary>
		public virtual string PopupHandler { get; set; }
	}
}
