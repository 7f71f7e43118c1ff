// Stand-in for the platform's Welririx.Core.ITimeSchedule (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.Core
{
	public interface ITimeSchedule : IComponent
	{
		DateTime StartingDate { get; }
		int TimeScheduleKey { get; set; }
		Result LoadByKey();
		Result Update();
		object NextScheduleDate { set; }
	}
}
