// Stand-in for the platform's Welririx.Core.ResultSeverity, mildest first. Information (also named Ok) is a success
// that tells of something done, such as a validated contact, apart from a plain Success.
namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Success = 0,
		Information = 1,
		Ok = Information,
		Verification = 2,
		Warning = 3,
		Error = 4,
		Critical = 5,
		Fatal = 6
	}
}
