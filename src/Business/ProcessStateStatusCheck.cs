using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A check that must pass before a licence leaves a milestone; CheckType is an
	/// EnumsMessages.ProcessStatusCheckType (conditions, fees, reviews...).
	/// </summary>
	public class ProcessStateStatusCheck : Component, IProcessStateStatusCheck
	{
		public int ProcessStateStatusCheckKey { get; set; }
		public ILicenseProcessState ProcessState { get; set; }
		public int CheckType { get; set; }
		public string Description { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		/// <summary>The formula handler of the check; none is set up for the checks here.</summary>
		public IFormula CheckFormula { get; set; }

		/// <summary>Whether today lies in the check's effective window (an empty date leaves its end open).</summary>
		public bool IsEffective
		{
			get
			{
				DateTime today = ServerApplication.GetDateToday();
				return (EffectiveDate == DateTime.MinValue || EffectiveDate <= today) && (ExpireDate == DateTime.MinValue || ExpireDate > today);
			}
		}
	}

	/// <summary>
	/// The checks of a milestone (ProcessState: the milestone's key).
	/// </summary>
	public class ProcessStateStatusCheckCollection : ComponentCollection, IProcessStateStatusCheckCollection
	{
		public int ProcessState { get; set; }
	}
}
