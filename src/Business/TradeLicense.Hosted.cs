/*
 * Holds the licence's reviews and inspections as concrete collections and hands the same objects
 * to ITradeLicense as plain component collections.
 */
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The licence's reviews and inspections.
	/// </summary>
	public partial class TradeLicense
	{
		public ReviewCollection Reviews { get; set; }
		public InspectionCollection Inspections { get; set; }

		IComponentCollection ITradeLicense.Reviews { get { return Reviews; } }
		IComponentCollection ITradeLicense.Inspections { get { return Inspections; } }
	}
}
