// Stand-in for the platform's Welririx.UI.Web.Controls.GridState (class): called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Attachments;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Common.DataBridge;
using Welririx.Core.BatchProcessing;

namespace Welririx.UI.Web.Controls
{
	public class GridState
	{
		public virtual GridState.GridRowCollection AddedRows { get; set; }
		public virtual bool CanAdd { get; set; }
		public virtual bool CanDelete { get; set; }
		public virtual bool CanEdit { get; set; }
		public virtual System.Collections.Generic.List<GridColumn> Columns { get; set; }
		public virtual ArrayList DeletedKeys { get; set; }
		public virtual string ID { get; set; }
		public virtual string LastZoomColumn { get; set; }
		public virtual string PrimaryColumn { get; set; }
		public virtual object SelectedKey { get; set; }
		public virtual GridRowCollection SelectedRows { get; set; }
		public virtual DataTable SubDataSource { get; set; }
		public virtual GridState.GridRowCollection UpdatedRows { get; set; }
		public virtual Result AcceptEdits()
		{
			throw new NotImplementedException();
		}
		public virtual Result AddData(DataTable transactionsData)
		{
			throw new NotImplementedException();
		}
		public virtual void AddData(object dtResult)
		{
			throw new NotImplementedException();
		}
		public virtual void ClearData()
		{
			throw new NotImplementedException();
		}
		public virtual Result ClearSelections()
		{
			throw new NotImplementedException();
		}
		public virtual Result Refresh(bool p0)
		{
			throw new NotImplementedException();
		}
		public virtual void SetCellForeground(string p0, string p1, Color p2)
		{
			throw new NotImplementedException();
		}
		public virtual void SetCellValue(string p0, object p1, int ctk)
		{
			throw new NotImplementedException();
		}
		public virtual void SetRowForeground(DataRow row, Color p1)
		{
			throw new NotImplementedException();
		}
		public class GridCell
		{
			public virtual GridColumn Column { get; set; }
			public virtual object Value { get; set; }
		}
		public class GridRow
		{
			public virtual GridCellCollection Cells { get; set; }
		}
		public class GridRowCollection : CollectionBase
		{
			public virtual GridRow this[int index] { get { return (GridRow)List[index]; } }
		}
		public class GridCellCollection
		{
			public virtual GridState.GridCell this[string i0] { get { throw new NotImplementedException(); } }
			public virtual IEnumerator GetEnumerator()
			{
				throw new NotImplementedException();
			}
		}
	}
}
