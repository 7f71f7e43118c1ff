/*
 * A viewer page that exposes its one HTML panel as an overridable property.
 */
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.CDR.TradeLicense
{
	public class TradeViewerSOP : Welririx.UI.Web.Controls.Page
	{
		public virtual HTMLPanel spbStdOpProc { get; set; }
	}
}
