/*
 * A check on a milestone: a formula, an integer kind and whether it is in effect.
 */
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	public interface IProcessStateStatusCheck : IComponent
	{
		IFormula CheckFormula { get; }
		int CheckType { get; }
		bool IsEffective { get; }
	}
}
