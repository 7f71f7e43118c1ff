// Stand-in for the platform's Welririx.CDR.Common.EnumsMessages (class): called members only.
using System;

namespace Welririx.CDR.Common
{
	public class EnumsMessages
	{
		public enum ProcessStatusCheckType
		{
			Conditions,
			Fees,
			Inspections,
			ManualConditions,
			ManualMisc,
			Reviews
		}
	}
}
