// Stand-in for the platform's Welririx.UI.Web.Controls.DataType: the type of a grid column's values.
namespace Welririx.UI.Web.Controls
{
	public enum DataType
	{
		String,
		Long
	}
}
