// Stand-in for the platform's Welririx.UI.Web.Controls.Grid (class): called members only.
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
	public class Grid : System.Web.UI.WebControls.WebControl
	{
		public virtual bool CanAdd { get; set; }
		public virtual bool CanDelete { get; set; }
		public virtual bool CanEdit { get; set; }
		public virtual System.Collections.Generic.List<GridColumn> Columns { get; set; }
		public virtual bool FollowsBottomEdge { get; set; }
		public virtual bool FollowsRightEdge { get; set; }
		public virtual GridState State { get; set; }
		public virtual DataTable SubDataSource { get; set; }
		public virtual bool UseBindForId { get; set; }
		public virtual Result AddData(DataTable transactionsData)
		{
			throw new NotImplementedException();
		}
		public virtual void AddData(object dtResult)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetCellForeground(string key, string p1, Color p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRowBackground(string key, Color p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRowForeground(string key, Color p1)
		{
			throw new NotImplementedException();
		}
		public virtual void SetRowForeground(DataRow row, Color p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRowStyle(string key, bool p1, bool p2, bool p3)
		{
			throw new NotImplementedException();
		}
	}
}
