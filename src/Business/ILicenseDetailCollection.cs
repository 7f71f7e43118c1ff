/*
 * Details of a licence; LicenseDetailCollection exposes Count as object and its indexer as
 * ILicenseDetail.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseDetailCollection : IComponentCollection
	{
		object Count { get; }
		ILicenseDetail this[int i0] { get; }
		Result Add(ILicenseDetail copiedDetail);
		Result Clear();
		IEnumerator GetEnumerator();
		/// <summary>
		/// Builds a new collection ordered by each type's DisplayOrder; a detail without a type
		/// counts as 0.
		/// </summary>
		Result GetSortedListByDisplayOrder(out ILicenseDetailCollection sorted);
		Result Load();
		void LoadByKey();
		void RemoveByKey(int nKey);
	}
}
