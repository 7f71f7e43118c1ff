// Stand-in for the platform's Welririx.Core.ResultSeverity, mildest first. Ok and Information are other names for
// Success: the module's callers test one and the same clean answer under each of the three names.
namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Success = 0,
		Ok = 0,
		Information = 0,
		Verification = 2,
		Warning = 3,
		Error = 4,
		Critical = 5,
		Fatal = 6
	}
}
