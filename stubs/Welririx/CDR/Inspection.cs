// Stand-in for the platform's CDR inspections: an inspection of an application (a licence), who inspects and when,
// and the result recorded for it, stored in table Inspection; InspectionResult holds the result codes.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class Inspection : Component, IApplicationActivity
	{
		public int InspectionKey { get; set; }
		/// <summary>The application (licence) the inspection is for.</summary>
		public ICommonApplication CommonApplication { get; set; }
		public string InspectionType { get; set; }
		public string Description { get; set; }
		/// <summary>The employee ID of the inspector.</summary>
		public string Inspector { get; set; }
		public DateTime ScheduledDate { get; set; }
		public InspectionResult InspectionResult { get; set; }
		public DateTime ResultDate { get; set; }
		public string Comments { get; set; }

		IComponentCode IApplicationActivity.ResultCode { get { return InspectionResult; } }

		/// <summary>Stores the new inspection.</summary>
		public virtual Result AddInspection()
		{
			Result res = Result.Success;
			InspectionKey = 1;
			res = Insert();
			return res;
		}
	}

	/// <summary>An inspection result code.</summary>
	[ComponentTable("InspectionResult", "Code")]
	public class InspectionResult : Component, IComponentCode
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public bool IsSuccessful { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>The inspections of an application.</summary>
	public class InspectionCollection : ComponentCollection
	{
	}
}
