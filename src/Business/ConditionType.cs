using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A type of condition of a licence type, and whether approving it needs a supervisor.
	/// </summary>
	public class ConditionType : Component, IConditionType
	{
		private bool isSupervisorApprovalRequired;

		public int ConditionTypeKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public string Code { get; set; }
		public string Description { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		/// <summary>Whether approving a condition of this type needs a supervisor; a type known only by its key (as a
		/// look-up leaves it) is read first.</summary>
		public bool IsSupervisorApprovalRequired
		{
			get
			{
				if (!IsLoaded && ConditionTypeKey > 1)
				{
					LoadByKey();
				}
				return isSupervisorApprovalRequired;
			}
			set { isSupervisorApprovalRequired = value; }
		}

		void IConditionType.LoadByKey()
		{
			LoadByKey();
		}

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>
	/// The condition types of a licence type (LicenseType: the type's key).
	/// </summary>
	public class ConditionTypeCollection : ComponentCollection, IConditionTypeCollection
	{
		public int LicenseType { get; set; }

		void IConditionTypeCollection.Load()
		{
			Load();
		}
	}
}
