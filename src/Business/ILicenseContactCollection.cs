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
	public interface ILicenseContactCollection : IComponentCollection
	{
		void CopyFrom(ILicenseContactCollection licenseContacts);
		IEnumerator GetEnumerator();
		Result Add(ILicenseContact newContact);
		Result Clear();
		Result FindByKey(object p0, ref ILicenseContact oEnt);
		Result GetRespAccountHolder(out ILicenseContact currRespAccountHolder);
		bool AutoPage { set; }
		int Count { get; }
		void Remove(ILicenseContact il);
	}
}
