// Stand-in for the platform's Welririx.Core.Result (class): called members only.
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

namespace Welririx.Core
{
	public class Result
	{
		public Result(long code, ResultSeverity severity, Exception exception)
		{
		}
		public Result(long code, ResultSeverity severity, string description)
		{
		}
		public Result(long code, ResultSeverity severity, string description, Exception exception)
		{
		}
		public Result(object source, long code, ResultSeverity severity, string description)
		{
		}
		public virtual long Code { get; set; }
		public virtual string Description { get; set; }
		public virtual Exception Exception { get; set; }
		public virtual bool HasFailed { get; set; }
		public virtual bool IsNoDataFound { get; set; }
		public virtual bool IsSuccess { get; set; }
		public static Result NoDataFound { get; set; }
		public virtual ResultSeverity Severity { get; set; }
		public static Result Success { get; set; }
		public virtual void Assert()
		{
			throw new NotImplementedException();
		}
		public static Result operator +(Result a, Result b)
		{
			throw new NotImplementedException();
		}
	}
}
