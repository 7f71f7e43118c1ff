// Stand-in for the platform's Welririx.Core.AccessControl.IAccessUser (interface): called members only.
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

namespace Welririx.Core.AccessControl
{
	public interface IAccessUser : IComponent
	{
		IEmployee Employee { get; }
		object UserInfo { get; }
		string UserName { get; set; }
		Result ComparePassword(string password, ref bool isValid);
		int GetAccessId(string p0, out Result resAccessLic);
		Result GetAccessPath(int p0, out IList<string> lstBaseAccessForLicenseDetail);
		Result GetAccPath(int id, ref string path);
		object GetProvider();
		bool HasAccess(object p0);
		bool HasAccess(string p0, string p1, string p2, string licType, string p4, string p5, string p6, string p7);
		bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string code);
		bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string licStat);
		bool HasAccess(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string code);
		bool HasLicense(string p0);
		bool HasPurchasedServerLicense(string p0);
		bool HaveAccRight(string p0);
		bool HaveAccRight(string p0, string p1);
		Result Load();
	}
}
