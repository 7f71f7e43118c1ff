/*
 * Checks of one milestone, selected by the key set in ProcessState before Load.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IProcessStateStatusCheckCollection : IComponentCollection
	{
		int ProcessState { set; }
		IEnumerator GetEnumerator();
		Result Load();
	}
}
