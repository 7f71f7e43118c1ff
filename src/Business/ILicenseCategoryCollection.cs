/*
 * Licence categories loaded by given filters; LicenseCategoryCollection passes each member on to
 * its base collection.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseCategoryCollection : IComponentCollection
	{
		IEnumerator GetEnumerator();
		Result Load(DBOperativeCollection oWheres);
		Result Add(ILicenseCategory item);
		void Add(IComponent p0);
		void Clear();
	}
}
