/*
 * Licences found by search; the two Load overloads take filter collections, and the collection
 * also begins, commits and rolls back transactions by name.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR.TradeLicense
{
	public interface ITradeLicenseCollection : IComponentCollection
	{
		int Count { get; }
		/// <summary>
		/// Returns items typed as licences.
		/// </summary>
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
