// Stand-in for the platform's Welririx.Core.Data.Paging.DataTablePager: one page of a search's rows.
using System.Data;

namespace Welririx.Core.Data.Paging
{
	public class DataTablePager : DataTable
	{
		public DataTablePager()
		{
		}
		public DataTablePager(DataTable rows)
		{
			Merge(rows);
		}
	}
}
