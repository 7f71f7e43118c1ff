// Stand-in for the platform's Welririx.UI.Web.CmdShowMessageBox (class): called members only.
using System;

namespace Welririx.UI.Web
{
	public class CmdShowMessageBox : Welririx.UI.Web.Command
	{
		public enum MessageBoxButton
		{
			OKCancel,
			YesNo
		}
		public enum MessageBoxType
		{
			Critical,
			ErrorConfigurationError,
			Exclamation,
			Information,
			Question
		}
	}
}
