// Stand-in for the platform's formula handlers (Welririx.Core.Business.Formula): a formula names the handler that
// evaluates it. This installation sets up no formulas, so a formula reference holds no handler (key 1 or less).
namespace Welririx.Core.Business
{
	public class Formula : Component, IFormula
	{
		public int FormulaKey { get; set; }
		public int HandlerKey { get; set; }
	}
}
