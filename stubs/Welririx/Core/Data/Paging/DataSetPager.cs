// Stand-in for the platform's Welririx.Core.Data.Paging.DataSetPager: the pages of tables a query answers.
using System.Collections.Generic;

namespace Welririx.Core.Data.Paging
{
	public class DataSetPager
	{
		private readonly List<DataTablePager> tables = new List<DataTablePager>();

		public virtual List<DataTablePager> Tables { get { return tables; } }
	}
}
