// Stand-in for the platform's Welririx.Core.Errors: result codes shared by the modules.
namespace Welririx.Core
{
	public class Errors
	{
		/// <summary>The user was asked a question; the action goes on from the answer.</summary>
		public const long RUN_PROMPTED_USER = 2290971;
	}
}
