/*
 * Status codes linked to a licence type: one Load uses the key set in LicenseTypeKey, and the
 * other takes given filters.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IStatusCodeLinkCollection : IComponentCollection
	{
		int LicenseTypeKey { set; }
		IEnumerator GetEnumerator();
		Result Load();
		Result Load(DBOperativeCollection operCol);
	}
}
