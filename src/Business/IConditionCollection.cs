/*
 * Conditions as licence code sees them; ConditionCollection implements Add and Load by passing
 * them to its base collection.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IConditionCollection : IComponentCollection
	{
		void Add(ICondition newCondition);
		Result BeginTransaction(string p0);
		Result CommitTransaction(string p0);
		IEnumerator GetEnumerator();
		Result RollBackTransaction(string p0);
		void Load();
	}
}
