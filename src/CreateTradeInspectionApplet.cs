using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Creates an inspection of a licence, given by its licence number, and closes back to the caller.
	/// </summary>
	public class CreateTradeInspectionApplet : CreateTradeActivityAppletBase
	{
		public CreateTradeInspectionApplet()
			: base("Welririx.CDR.Inspection", "Inspection", "/CreateTradeInspection.aspx", "Create Inspection")
		{
		}

		/// <summary>A new inspection is scheduled for today.</summary>
		protected override void SetDateToday(IComponent activity)
		{
			((Inspection)activity).ScheduledDate = ServerApplication.GetDateToday();
		}

		protected override Result AddActivity(IComponent activity)
		{
			return ((Inspection)activity).AddInspection();
		}
	}
}
