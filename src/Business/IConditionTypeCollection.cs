/*
 * Condition types of one licence type, chosen by that type's key; ConditionTypeCollection
 * implements Load through its base.
 */
using System.Collections;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IConditionTypeCollection : IComponentCollection
	{
		int LicenseType { set; }
		IEnumerator GetEnumerator();
		void Load();
	}
}
