// Stand-in for the platform's Welririx.UI.Web.InfoViewerApplet (class): called members only.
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

namespace Welririx.UI.Web
{
	public class InfoViewerApplet : Welririx.UI.Web.VisualApplet
	{
		public virtual PageValidationMode PageValidationMode { get; set; }
		protected virtual Result AddGridRows(GridState grid)
		{
			throw new NotImplementedException();
		}
		public virtual Result CallParentDelegate(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual Result DefaultSaveRule()
		{
			throw new NotImplementedException();
		}
		protected virtual Result DeleteGridRows(GridState gs)
		{
			throw new NotImplementedException();
		}
		public virtual Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			throw new NotImplementedException();
		}
		public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			throw new NotImplementedException();
		}
		public virtual Result InitInfoViewer(object key, string componentName)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetControlAttribute(string p0, string p1, int p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetControlAttribute(string strDecoratedName, string p1, bool p2)
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlAttribute(string p0, string p1, string p2, bool hasAccess)
		{
			throw new NotImplementedException();
		}
		public virtual Result ToWindow(object p0)
		{
			throw new NotImplementedException();
		}
		protected virtual Result UpdateGridRows(GridState grid)
		{
			throw new NotImplementedException();
		}
	}
}
