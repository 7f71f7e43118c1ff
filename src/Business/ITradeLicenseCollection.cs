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
	public interface ITradeLicenseCollection : IComponentCollection
	{
		int Count { get; }
		ITradeLicense this[int i0] { get; }
		void Add(ITradeLicense oLic);
		void BeginTransaction(string p0);
		Result Clear();
		Result CommitTransaction(string p0);
		IEnumerator GetEnumerator();
		int GetTotalCount();
		Result Load(DBOperativeCollection schemaOp, DBOperativeCollection searchOp, CDBSchema applicantSchema, object p3);
		Result Load(object p0, DBOperativeCollection dboLicenseSrch, object p2, bool p3, bool p4, int p5, int p6);
		Result RollBackTransaction(string p0);
	}
}
