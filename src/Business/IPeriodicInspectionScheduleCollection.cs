/*
 * Periodic inspections of a licence; here Add returns a Result rather than nothing.
 */
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IPeriodicInspectionScheduleCollection : IComponentCollection
	{
		IEnumerator GetEnumerator();
		Result Add(IPeriodicInspectionSchedule p0);
	}
}
