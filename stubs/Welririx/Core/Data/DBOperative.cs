// Stand-in for the platform's Welririx.Core.Data.DBOperative: one condition of a filter.
namespace Welririx.Core.Data
{
	public class DBOperative
	{
		/// <summary>The value compared with; null for a condition that names no value.</summary>
		public virtual object Value { get; set; }
	}
}
