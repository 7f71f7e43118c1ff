// Stand-in for the platform's Welririx.Core.AccessControl.IAccessUser (interface): called members only.
using System.Collections.Generic;
using Welririx.Core.Business;
using System;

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
