// Stand-in for the platform's time-scheduling applet (Welririx.Resources.TimeSchedulingApplet): edits the recurrence
// of a time schedule (start and end dates, every Interval days, weeks, months or years) in a container of its
// parent's view, and stores it when the parent validates its children; the schedule is the parent's component that
// the container's bind names.
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Resources
{
	public class TimeSchedulingApplet : VisualApplet
	{
		private const string m_Schedule = "TimeSchedule";

		/// <summary>Shows the recurrence of the parent's schedule (a new schedule when the bind names none).</summary>
		public override Result InitView()
		{
			object found = ParentApplet == null ? null : ControlBinding.Resolve(ParentApplet.CompList, Delegate.Bind);
			TimeSchedule schedule = found as TimeSchedule ?? (TimeSchedule)NewComponent("Welririx.Resources.TimeSchedule");
			// A new recurrence repeats every one period.
			if (!schedule.HasKey && schedule.Interval < 1) schedule.Interval = 1;
			CompList.Add(schedule, m_Schedule);
			return SetViewPage("/TimeScheduling.ascx");
		}

		/// <summary>The key of the schedule.</summary>
		public object PrimaryKey
		{
			get { return ((ITimeSchedule)CompList.GetByID(m_Schedule)).TimeScheduleKey; }
		}

		/// <summary>Stores the recurrence, which needs a start date and an interval of one or more.</summary>
		public override Result OnValidate()
		{
			TimeSchedule schedule = (TimeSchedule)CompList.GetByID(m_Schedule);
			if (!ValidatePageControls() || schedule.Interval < 1)
			{
				if (schedule.Interval < 1) SetValidationMessage("ebInterval", "The interval must be 1 or more.");
				return new Result(-1, ResultSeverity.Error, "The recurrence is not complete.");
			}
			return schedule.Update();
		}
	}
}
