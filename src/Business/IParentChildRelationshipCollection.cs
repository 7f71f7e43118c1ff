/*
 * Links of a licence, selected through the ParentLicense or ChildLicense key setters; RemoveByKey
 * takes out one link by its key.
 */
using System.Collections;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IParentChildRelationshipCollection : IComponentCollection
	{
		IEnumerator GetEnumerator();
		int Count { get; }
		int ParentLicense { set; }
		void Add(IParentChildRelationship pcRelation);
		void Clear();
		void LoadByID();
		void RemoveByKey(int parentChildRelationshipKey);
		int ChildLicense { set; }
	}
}
