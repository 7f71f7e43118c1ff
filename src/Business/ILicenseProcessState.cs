using Welririx.Core;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A milestone of a licence type: its code, the status it gives a licence, and whether it is the type's
	/// first or completed milestone. Load and LoadByID read it by type and code.
	/// </summary>
	public interface ILicenseProcessState : BusinessLogic.ILicenseProcessStateBase
	{
		string Code { get; set; }
		string Comments { get; }
		bool IsCompletedProcessState { get; }
		bool IsInitialProcessState { get; }
		ILicenseType LicenseType { get; set; }
		new int ProcessStateKey { get; set; }
		ITradeStatusCode TradeStatus { get; }
		Result LoadByID();
	}
}
