/*
 * A licence's recurring inspection, tied to a schedule setup, an inspection type and a time
 * schedule; NextScheduled is write-only and typed as object, and Add and Update store it.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	public interface IPeriodicInspectionSchedule : IComponent
	{
		IInspectionType InspectionType { get; }
		object NextScheduled { set; }
		int PeriodicInspectionScheduleKey { get; }
		IPeriodicInspectionScheduleSetup PeriodicInspectionScheduleSetup { get; }
		bool ProcessCollectionsRecursively { set; }
		ITimeSchedule TimeSchedule { get; }
		ITradeLicense TradeLicense { get; }
		Result Add();
		Result Update();
	}
}
