// Stand-in for the platform's Welririx.Core.ResultSeverity, mildest first; Ok is another name for Success.
namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Success = 0,
		Ok = 0,
		Information = 1,
		Verification = 2,
		Warning = 3,
		Error = 4,
		Critical = 5,
		Fatal = 6
	}
}
