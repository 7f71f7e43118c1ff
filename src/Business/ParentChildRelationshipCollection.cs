using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Links between licences: those of a parent (ParentLicense set) or of a child (ChildLicense set). A licence's
	/// ParentRelationships are the links where it is the child, its ChildRelationships those where it is the parent.
	/// </summary>
	public class ParentChildRelationshipCollection : ComponentCollection, IParentChildRelationshipCollection
	{
		public int ParentLicense { get; set; }
		public int ChildLicense { get; set; }

		protected override void AddFilters(ComponentQuery q, List<string> conds)
		{
			TradeLicense owner = Owner as TradeLicense;
			if (owner != null && owner.ParentRelationships == this)
			{
				ChildLicense = owner.TradeLicenseKey;
			}
			else if (owner != null && owner.ChildRelationships == this)
			{
				ParentLicense = owner.TradeLicenseKey;
			}
			base.AddFilters(q, conds);
		}

		public void Add(IParentChildRelationship pcRelation)
		{
			base.Add(pcRelation);
		}

		void IParentChildRelationshipCollection.Clear()
		{
			Clear();
		}

		void IParentChildRelationshipCollection.LoadByID()
		{
			Load();
		}

		public void RemoveByKey(int parentChildRelationshipKey)
		{
			base.RemoveByKey(parentChildRelationshipKey);
		}
	}
}
