// Stand-in for the platform's Welririx.CDR.CDRProductFamily (enum): called members only. The values are stored in tables, so each is fixed.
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

namespace Welririx.CDR
{
	public enum CDRProductFamily
	{
		CDR_BP = 0,
		CDR_CE = 1,
		CDR_LIC = 2,
		CDR_PLAN = 3,
		CDR_PROJ = 4,
		CDR_TLIC = 5,
		CDR_USE = 6,
		TradeLicense = 7
	}
}
