using System;
using System.Collections;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.CDR.TradeLicense.Tests
{
	/// <summary>
	/// Each test runs on a new database in a temporary folder, with src/ as the web root, as the clerk.
	/// </summary>
	public abstract class TestSite : IDisposable
	{
		private readonly string folder;

		protected TestSite()
		{
			folder = Path.Combine(Path.GetTempPath(), "tl-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			ServerApplication.Settings["WebRoot"] = Path.Combine(RepoRoot(), "src");
			ServerApplication.Settings["DatabasePath"] = Path.Combine(folder, "test.db");
			SignIn("clerk");
			AppletHost.Reset();
		}

		private static string RepoRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "TradeLicense.sln"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}

		protected static void SignIn(string user)
		{
			ServerApplication.Settings["CurrentUser"] = user;
		}

		/// <summary>Shows the active applet's view as a page request would, and answers it.</summary>
		protected static VisualApplet Show()
		{
			return AppletHost.Show();
		}

		/// <summary>Posts control values (by decorated name) and runs a handler, as the page does.</summary>
		protected static VisualApplet Post(VisualApplet applet, string handler, params object[] nameValues)
		{
			Hashtable values = new Hashtable();
			for (int i = 0; i < nameValues.Length; i += 2) values[nameValues[i]] = nameValues[i + 1];
			return AppletHost.Post(applet, values, handler, null);
		}

		/// <summary>A licence row with its number, type key, status and milestone key (keys start at 2: 1 means none).</summary>
		protected static int AddLicenseRow(string number, int type, string status, int milestone)
		{
			DataStore.Execute("INSERT INTO TradeLicense (TradeLicenseKey, LicenseNumber, LicenseType, TradeStatus, ProcessState) "
				+ "SELECT MAX(2, IFNULL(MAX(TradeLicenseKey), 0) + 1), @p0, @p1, @p2, @p3 FROM TradeLicense", number, type, status, milestone);
			return Convert.ToInt32(DataStore.Scalar("SELECT TradeLicenseKey FROM TradeLicense WHERE LicenseNumber = @p0", number));
		}

		public void Dispose()
		{
			AppletHost.Reset();
			try
			{
				Directory.Delete(folder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
