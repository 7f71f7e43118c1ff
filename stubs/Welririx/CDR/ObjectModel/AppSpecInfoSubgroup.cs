// Stand-in for the platform's Welririx.CDR.ObjectModel.AppSpecInfoSubgroup: the table of the application-specific
// information subgroups (named fields and values kept for an application).
namespace Welririx.CDR.ObjectModel
{
	public class AppSpecInfoSubgroup
	{
		public const string TABLE_NAME = "AppSpecInfoSubgroup";
	}
}
