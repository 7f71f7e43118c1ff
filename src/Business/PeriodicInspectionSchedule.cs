using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A periodic inspection of a licence: its inspection type (as its licence type sets it up), its recurrence
	/// (TimeSchedule), the next date it is due, its effective window, whom it is assigned to, and whether it is
	/// assigned automatically or on hold.
	/// </summary>
	public class PeriodicInspectionSchedule : Component, IPeriodicInspectionSchedule
	{
		private ITradeLicense tradeLicense;

		public int PeriodicInspectionScheduleKey { get; set; }
		/// <summary>The licence; a licence known only by its key (as a new schedule has it) is read first.</summary>
		public ITradeLicense TradeLicense
		{
			get
			{
				if (tradeLicense != null && !tradeLicense.IsLoaded && tradeLicense.TradeLicenseKey > 1)
				{
					tradeLicense.LoadByKey();
				}
				return tradeLicense;
			}
			set { tradeLicense = value; }
		}
		public IInspectionType InspectionType { get; set; }
		public IPeriodicInspectionScheduleSetup PeriodicInspectionScheduleSetup { get; set; }
		public ITimeSchedule TimeSchedule { get; set; }
		public DateTime NextScheduled { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		public IEmployee AssignedTo { get; set; }
		public bool IsAutoAssign { get; set; }
		public bool IsOnHold { get; set; }
		public string Comments { get; set; }

		object IPeriodicInspectionSchedule.NextScheduled
		{
			set { NextScheduled = value is DateTime ? (DateTime)value : DateTime.MinValue; }
		}

		/// <summary>Stores the new schedule (its time schedule is stored first).</summary>
		public Result Add()
		{
			Result res = Result.Success;
			PeriodicInspectionScheduleKey = 1;
			res = Insert();
			return res;
		}
	}

	/// <summary>
	/// The periodic inspection schedules of a licence.
	/// </summary>
	public class PeriodicInspectionScheduleCollection : ComponentCollection, IPeriodicInspectionScheduleCollection
	{
		public Result Add(IPeriodicInspectionSchedule schedule)
		{
			return base.Add(schedule);
		}
	}

	/// <summary>
	/// An inspection type that a licence type may schedule periodically, in an effective window.
	/// </summary>
	public class PeriodicInspectionScheduleSetup : Component, IPeriodicInspectionScheduleSetup
	{
		public int PeriodicInspectionScheduleSetupKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public IInspectionType InspectionType { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		void IPeriodicInspectionScheduleSetup.LoadByKey()
		{
			LoadByKey();
		}
	}

	/// <summary>
	/// The periodic inspection schedule set-ups of a licence type.
	/// </summary>
	public class PeriodicInspectionScheduleSetupCollection : ComponentCollection
	{
	}

	/// <summary>
	/// An inspection type of a licence type. Its alternate key is the licence type and the code.
	/// </summary>
	public class InspectionType : Component, IInspectionType
	{
		public int InspectionTypeKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public string Code { get; set; }
		public string Description { get; set; }

		object IInspectionType.InspectionTypeKey
		{
			get { return InspectionTypeKey; }
			set { InspectionTypeKey = Convert.ToInt32(value); }
		}

		protected override string[] AlternateKey
		{
			get { return new[] { "LicenseType", "Code" }; }
		}

		public Result LoadByID()
		{
			return Load();
		}

		public override string ToString()
		{
			return Code;
		}
	}
}
