// Stand-in for the platform's Welririx.Search.SearchApplet (class): called members only.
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

namespace Welririx.Search
{
	public class SearchApplet : Welririx.UI.Web.VisualApplet
	{
		public SearchApplet()
		{
		}
		public virtual string DefaultTitle { get; set; }
		public virtual void CallParentDelegate(string p0, object p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result CleanUp()
		{
			throw new NotImplementedException();
		}
		public virtual Result ForcedClearForm()
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView(bool modal, bool p1, object p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView(bool modal, bool p1, string pageUrl, DBOperativeCollection p3)
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView(bool p0, string p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView(bool p0, string p1, DBOperativeCollection dboCollection)
		{
			throw new NotImplementedException();
		}
		protected virtual Result LoadGridData(DataTablePager table, GridState gridState)
		{
			throw new NotImplementedException();
		}
		protected virtual bool OnClearingControlValue(string sControlID, object objCurrentValue)
		{
			throw new NotImplementedException();
		}
		public virtual Result PerformSearch()
		{
			throw new NotImplementedException();
		}
		protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			throw new NotImplementedException();
		}
		public virtual Result PerformSearchAddingWhereOps(DBOperativeCollection doc)
		{
			throw new NotImplementedException();
		}
		public virtual Result SystemPopupSearch(string p0, string p1, EventDelegate p2)
		{
			throw new NotImplementedException();
		}
	}
}
