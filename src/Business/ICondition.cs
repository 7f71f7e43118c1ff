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

namespace Welririx.CDR.TradeLicense
{
	public interface ICondition : IComponent
	{
		IEmployee AppliedBy { get; }
		DateTime AppliedDateTime { set; }
		IComponentCode ApprovalCode { get; set; }
		IEmployee ApprovedBy { get; set; }
		DateTime ApprovedDateTime { set; }
		IEmployee AssignedTo { get; }
		string Comments { get; set; }
		int ConditionKey { get; set; }
		IConditionType ConditionType { get; set; }
		bool IsApproved { get; set; }
		bool IsSupervisorRequired { set; }
		ITradeLicense TradeLicense { get; set; }
		Result LoadByKey();
		Result Update();
	}
}
