// Stand-in for the platform's Welririx.Core.Data.IDOperativeByCommonID: a condition on a field named
// "Entity.Property[.Property]" (the common ID) of a package, or, without an operator, the entity a search reads.
using System;

namespace Welririx.Core.Data
{
	public class IDOperativeByCommonID : DBOperative
	{
		public IDOperativeByCommonID(string package, string commonId)
		{
			this.Package = package;
			this.QualifiedCommonID = commonId;
		}
		public IDOperativeByCommonID(string package, string commonId, Enum op, object value)
			: this(package, commonId)
		{
			this.Operator = op;
			this.Value = value;
		}
		public string Package { get; private set; }
		public virtual string QualifiedCommonID { get; set; }
		/// <summary>A ComparisonOperator or DBOp; null when the operative only names an entity.</summary>
		public Enum Operator { get; private set; }
	}
}
