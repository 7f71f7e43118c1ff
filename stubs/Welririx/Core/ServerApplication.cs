// Stand-in for the platform's Welririx.Core.ServerApplication (class): called members only.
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
	public class ServerApplication
	{
		public static LocalStrings Strings { get; set; }
		public static object GetDateNow()
		{
			throw new NotImplementedException();
		}
		public static DateTime GetDateToday()
		{
			throw new NotImplementedException();
		}
		public static Result GetPageExtensionCollection(ArrayList codeArray, out AgencyPageExtensionColl extension)
		{
			throw new NotImplementedException();
		}
		public static SchemaLoader GetSchemaLoader(object p0)
		{
			throw new NotImplementedException();
		}
		public static Result InvokeAllAgencyEvents(string p0, string p1, IAccessUser currentUser, ref object oResult, object[] p4)
		{
			throw new NotImplementedException();
		}
		public static Result InvokeSpecificEvent(int p0, object p1, ref object retVal, object[] p3)
		{
			throw new NotImplementedException();
		}
		public static void LogEntry(ResultSeverity p0, string p1)
		{
			throw new NotImplementedException();
		}
		public static object NewComponent(string p0, IComponent p1, IAccessUser currentUser)
		{
			throw new NotImplementedException();
		}
	}
}
