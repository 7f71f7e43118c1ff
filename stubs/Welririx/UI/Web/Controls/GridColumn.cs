// Stand-in for the platform's Welririx.UI.Web.Controls.GridColumn (class): called members only.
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
	public class GridColumn
	{
		public GridColumn()
		{
		}
		public GridColumn(string p0, string p1, string p2)
		{
		}
		public virtual DataType DataType { get; set; }
		public virtual bool HideAlways { get; set; }
		public virtual bool UseHTMLEditor { get; set; }
		public virtual System.Web.UI.WebControls.Unit Width { get; set; }
		public virtual string Zoom { get; set; }
		public virtual string ZoomColumn { get; set; }
		public virtual string ZoomDelegate { get; set; }
		public virtual object ID { get; set; }
		public virtual string Bind { get; set; }
	}
}
