using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// An entry of a licence's event log: what kind of event, from and to when, how long, who started and stopped it,
	/// and comments.
	/// </summary>
	public class Log : Component, ILog, IReadOnlyComponent
	{
		public int LogKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public string LogType { get; set; }
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
		public string TotalTime { get; set; }
		public string StartedBy { get; set; }
		public string StoppedBy { get; set; }
		public string Comments { get; set; }

		/// <summary>
		/// Stores the entry as a new row of its licence.
		/// </summary>
		public Result AddLog()
		{
			Result res = Result.Success;
			LogKey = 1;
			res = Insert();
			return res;
		}

		/// <summary>
		/// Writes the entry's values.
		/// </summary>
		public Result UpdateLog()
		{
			return Update();
		}
	}

	/// <summary>
	/// The event log of a licence.
	/// </summary>
	public class LogCollection : ComponentCollection
	{
	}
}
