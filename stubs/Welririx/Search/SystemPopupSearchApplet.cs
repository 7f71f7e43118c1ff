// Stand-in for the platform's generic look-up on a component (SearchApplet.SystemPopupSearch): lists the rows of the
// entity that a field names ("TradeStatusCode.Code": the status codes) with that field and, when the entity has one,
// its description; Select hands the grid state with the chosen row to the caller's delegate.
using System.Data;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.Search
{
	public class SystemPopupSearchApplet : SearchApplet
	{
		private const string m_Field = "Field";
		private const string m_Grid = "gdSearch";

		public Result InitView(string field)
		{
			SaveStateValue(m_Field, field);
			return SetViewPage("/SystemPopupSearch.ascx");
		}

		/// <summary>The rows are listed as the look-up opens.</summary>
		protected override Result InitialLoad()
		{
			return base.InitialLoad() + PerformSearch();
		}

		/// <summary>Lists every row of the entity.</summary>
		public override Result PerformSearch()
		{
			string field = (string)GetStateValue(m_Field);
			string entity = ComponentQuery.EntityOf(field);
			ComponentMeta meta = ComponentMeta.ForTable(entity);
			if (meta == null) return new Result(-1, ResultSeverity.Error, "No entity " + entity);
			GridState g = new GridState(GetDecoratedName(m_Grid));
			g.PrimaryColumn = field;
			g.Columns.Add(new GridColumn("gcField", field.Substring(entity.Length + 1), field));
			ComponentQuery q = new ComponentQuery(meta);
			string columns = q.Column(field.Substring(entity.Length + 1));
			if (meta.Property("Description") != null && meta.IsMapped(meta.Property("Description")))
			{
				g.Columns.Add(new GridColumn("gcDescription", "Description", entity + ".Description"));
				columns += ", " + q.Column("Description");
			}
			DataTable rows = DataStore.Query(q.Select("", columns), q.Args);
			for (int i = 0; i < g.Columns.Count; i++)
			{
				rows.Columns[i].ColumnName = g.Columns[i].Bind;
			}
			Result res = g.AddData(rows);
			VContext.ControlValues[g.ID] = g;
			return res;
		}

		/// <summary>Closes and hands the grid state, with the row the user checked, to the caller's delegate.</summary>
		public override Result OnSelect()
		{
			GridState g = VContext.ControlValues[GetDecoratedName(m_Grid)] as GridState;
			if (g == null || g.SelectedRows.Count == 0)
			{
				return OpenMessageBox("Select an entry in the list first.");
			}
			return CloseView(new object[] { g });
		}
	}
}
