// Stand-in for the platform's Welririx.CDR.CDRConstraintsEnum (enum): called members only. The values are stored in tables, so each is fixed.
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
	public enum CDRConstraintsEnum
	{
		Change = 0,
		Disabled = 1,
		Display = 2,
		Hide = 3,
		Mandatory = 4,
		NoAction = 5,
		None = 6,
		NotAllowed = 7,
		Readonly = 8,
		ReadOnly = 9,
		Required = 10,
		Show = 11
	}
}
