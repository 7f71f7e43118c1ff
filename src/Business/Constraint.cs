using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A rule for a control of the start or change pages: for a licence type (start) or a milestone (changes), what a
	/// kind of control (ConstraintControlType) does: required, hidden, display only, not allowed...
	/// </summary>
	public class Constraint : Component, IConstraint
	{
		public int ConstraintKey { get; set; }
		public CDRConstraintControlEnum ConstraintControlType { get; set; }
		public CDRConstraintsEnum Setting { get; set; }
		public ILicenseProcessState Milestone { get; set; }
		public ILicenseType LicenseTypeKey { get; set; }

		void BusinessLogic.IConstraint.Clear()
		{
			Clear();
		}
	}

	/// <summary>
	/// The constraints of a milestone or of a licence type.
	/// </summary>
	public class ConstraintCollection : ComponentCollection, IConstraintCollection
	{
	}
}
