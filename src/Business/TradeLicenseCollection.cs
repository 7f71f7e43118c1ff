using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A list of licences, with one transaction over the changes made to them.
	/// </summary>
	public class TradeLicenseCollection : ComponentCollection, ITradeLicenseCollection
	{
		private int totalCount;

		public ITradeLicense this[int i0]
		{
			get { return (ITradeLicense)base[i0]; }
		}

		public void Add(ITradeLicense oLic)
		{
			base.Add(oLic);
		}

		void ITradeLicenseCollection.BeginTransaction(string p0)
		{
			BeginTransaction(p0);
		}

		/// <summary>
		/// The number of licences the filters of the last page load matched.
		/// </summary>
		public int GetTotalCount()
		{
			return totalCount;
		}

		/// <summary>
		/// The licences that match the search filters (the joins come from their fields; the schemas name the same).
		/// </summary>
		public Result Load(DBOperativeCollection schemaOp, DBOperativeCollection searchOp, CDBSchema applicantSchema, object p3)
		{
			Result res = Load(searchOp);
			if (res.IsSuccess && Count == 0)
			{
				res = Result.NoDataFound;
			}
			return res;
		}

		/// <summary>
		/// A page of the licences that match the filters: count rows from row first (1 the first), in key order.
		/// </summary>
		public Result Load(object p0, DBOperativeCollection dboLicenseSrch, object p2, bool p3, bool p4, int first, int count)
		{
			Result res = Result.Success;
			res = GetDatabaseCount(true, dboLicenseSrch, ref totalCount);
			ComponentQuery q = new ComponentQuery(ItemMeta);
			string where = q.Where(dboLicenseSrch);
			res += Fill(DataStore.Query(q.Select(where, "DISTINCT t0.*") + OrderBy + " LIMIT " + q.Parameter(count) + " OFFSET " + q.Parameter(first - 1), q.Args));
			if (res.IsSuccess && Count == 0)
			{
				res = Result.NoDataFound;
			}
			return res;
		}
	}
}
