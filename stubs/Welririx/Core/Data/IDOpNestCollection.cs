// Stand-in for the platform's Welririx.Core.Data.IDOpNestCollection: a bracketed group of conditions. Its callers
// name its two concatenators in either order; the group's conditions are ORed unless both are And, and the group
// is ANDed to the conditions before it unless both are Or (see ComponentQuery).
namespace Welririx.Core.Data
{
	public class IDOpNestCollection : DBOperative
	{
		public IDOpNestCollection(DBOperativeCollection operatives, Concatinator inner)
			: this(operatives, inner, Concatinator.And)
		{
		}
		/// <param name="inner">joins the conditions inside the brackets</param>
		/// <param name="outer">joins the group to the conditions before it</param>
		public IDOpNestCollection(DBOperativeCollection operatives, Concatinator inner, Concatinator outer)
		{
			this.Operatives = operatives;
			this.Inner = inner;
			this.Outer = outer;
		}
		public DBOperativeCollection Operatives { get; private set; }
		public Concatinator Inner { get; private set; }
		public Concatinator Outer { get; private set; }
	}
}
