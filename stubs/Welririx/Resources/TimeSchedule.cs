// Stand-in for the platform's time schedules (Welririx.Resources.TimeSchedule): a recurrence from a start date (every
// Interval days, weeks, months or years until an end date) and the next date it falls due, stored in table
// TimeSchedule.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.Resources
{
	public class TimeSchedule : Component, ITimeSchedule
	{
		public int TimeScheduleKey { get; set; }
		public DateTime StartingDate { get; set; }
		public DateTime EndingDate { get; set; }
		/// <summary>Days, Weeks, Months or Years.</summary>
		public string Frequency { get; set; }
		public int Interval { get; set; }
		public DateTime NextScheduleDate { get; set; }

		object ITimeSchedule.NextScheduleDate
		{
			set { NextScheduleDate = value is DateTime ? (DateTime)value : DateTime.MinValue; }
		}

		/// <summary>Stores the schedule: a new one (key 1 or less) as a new row.</summary>
		public override Result Update()
		{
			return HasKey ? base.Update() : Insert();
		}
	}
}
