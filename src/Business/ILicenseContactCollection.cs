/*
 * A licence's contacts; LicenseContactCollection implements these members over its base
 * collection.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseContactCollection : IComponentCollection
	{
		/// <summary>
		/// Clears this collection, then adds the same contact objects.
		/// </summary>
		void CopyFrom(ILicenseContactCollection licenseContacts);
		IEnumerator GetEnumerator();
		Result Add(ILicenseContact newContact);
		Result Clear();
		Result FindByKey(object p0, ref ILicenseContact oEnt);
		/// <summary>
		/// Gives the first contact marked as account holder, or null with NoDataFound.
		/// </summary>
		Result GetRespAccountHolder(out ILicenseContact currRespAccountHolder);
		bool AutoPage { set; }
		int Count { get; }
		void Remove(ILicenseContact il);
	}
}
