using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Records one result (code, date, comments) for several inspections of a licence. Closes with true
	/// when results were recorded, false when cancelled.
	/// </summary>
	public class TradeInspectionRecordResultGroupApplet : TradeActivityRecordResultGroupAppletBase
	{
		protected const string m_INSPECTIONS = "Inspections";

		public TradeInspectionRecordResultGroupApplet()
			: base("Welririx.CDR.Inspection", m_INSPECTIONS, "/TradeInspectionRecordResult.aspx", "Record Inspection Results")
		{
		}
	}
}
