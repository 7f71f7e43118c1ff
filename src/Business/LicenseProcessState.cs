using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A milestone of a licence type. Its alternate key is the type and the code.
	/// </summary>
	[ComponentTable("LicenseProcessState", "ProcessStateKey")]
	public class LicenseProcessState : Component, ILicenseProcessState
	{
		public int ProcessStateKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public string Code { get; set; }
		public string Description { get; set; }
		public ITradeStatusCode TradeStatus { get; set; }
		public string Comments { get; set; }
		/// <summary>The milestone's place in its type's order.</summary>
		public int Sequence { get; set; }
		public bool IsInitialProcessState { get; set; }
		public bool IsCompletedProcessState { get; set; }

		protected override string[] AlternateKey
		{
			get { return new[] { "LicenseType", "Code" }; }
		}

		public override string ToString()
		{
			return Code;
		}
	}
}
