/*
 * The setup of a periodic inspection, naming its type; LoadByKey reads it by its key.
 */
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IPeriodicInspectionScheduleSetup : IComponent
	{
		IInspectionType InspectionType { get; }
		int PeriodicInspectionScheduleSetupKey { get; set; }
		void LoadByKey();
	}
}
