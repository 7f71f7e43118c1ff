using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Lists the errors that stop a licence from being saved: three tables by the same index, the kind of each error,
	/// its message and its description.
	/// </summary>
	public class StartTradeErrorsApplet : VisualApplet
	{
		private const string m_ERRORS = "Errors";

		/// <summary>
		/// Shows the errors of a part of the start page.
		/// </summary>
		public Result InitView(string part, Hashtable[] errors)
		{
			Result res = Result.Success;
			SaveStateValue(m_ERRORS, errors);
			res = OpenModalWindow(PagePath + "/StartTradeErrors.aspx", 600, 400, "Errors");
			return res;
		}

		/// <summary>
		/// Puts the errors into the grid, in the order of their index.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			Hashtable[] errors = GetStateValue<Hashtable[]>(m_ERRORS);
			ControlDef def = FindControlDef("gErrors");
			if (errors != null && def != null)
			{
				GridState grid = ControlBinding.NewGridState(def);
				ArrayList keys = new ArrayList(errors[0].Keys);
				keys.Sort();
				foreach (object key in keys)
				{
					DataRow row = grid.Table.NewRow();
					row["gcError"] = Convert.ToString(errors[0][key]);
					row["gcMessage"] = errors[1][key];
					row["gcDescription"] = errors[2][key];
					grid.Table.Rows.Add(row);
				}
				VContext.ControlValues[def.DecoratedName] = grid;
			}
			return res;
		}

		public Result OnClose()
		{
			return CloseView(false);
		}

		protected override void CleanUpStateSettings()
		{
			ClearStateValue(m_ERRORS);
		}
	}
}
