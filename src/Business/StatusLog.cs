using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// One change of a licence's status and milestone: the values it changed to, the state and comments entered, who
	/// changed it and when.
	/// </summary>
	public class StatusLog : Component, IStatusLog
	{
		public int StatusLogKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public ILicenseProcessState ProcessState { get; set; }
		public ITradeStatusCode TradeStatus { get; set; }
		/// <summary>The state chosen on the change page (Open, Closed, Void, Deleted, Stop Work).</summary>
		public string State { get; set; }
		public string Comments { get; set; }
		/// <summary>The user name of whoever made the change.</summary>
		public string ChangedBy { get; set; }
		public DateTime ChangeDateTime { get; set; }

		/// <summary>
		/// Stores a new row for the licence with its current status and milestone, with this log's state and comments.
		/// </summary>
		internal Result AddFor(TradeLicense license)
		{
			Result res = Result.Success;
			StatusLog row = new StatusLog();
			row.TradeLicense = license;
			row.ProcessState = license.ProcessState;
			row.TradeStatus = license.TradeStatus;
			row.State = State;
			row.Comments = Comments;
			row.ChangedBy = license.CurrentUser == null ? "" : license.CurrentUser.UserName;
			row.ChangeDateTime = ServerApplication.GetDateNow();
			res = row.Insert();
			return res;
		}
	}

	/// <summary>
	/// The status and milestone changes of a licence.
	/// </summary>
	public class StatusLogCollection : ComponentCollection
	{
	}
}
