/*
 * Detail types of a licence type; LicenseDetailTypeCollection passes Add on to its base.
 */
using System.Collections;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseDetailTypeCollection : IComponentCollection
	{
		void Add(ILicenseDetailType detailType);
		IEnumerator GetEnumerator();
	}
}
