/*
 * Opening this applet on a licence key loads that licence and puts its reviews in CompList; a
 * licence that is not found closes the view with false. ActivitiesToRecord then gives the reviews
 * whose rows are checked in the gReviews grid.
 */
using System;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Lists the reviews of a licence and records one result for those checked in the list.
	/// </summary>
	public class TradeReviewRecordResultSearchApplet : TradeReviewRecordResultGroupApplet
	{
		private const string m_APPL = "TradeLicense";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			return res;
		}

		public Result InitView(int licenseKey)
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			license.TradeLicenseKey = licenseKey;
			res = license.LoadByKey();
			// A load can succeed yet find no row, so both flags are checked.
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				// This is the id the group constructor was given, so the group base and
				// ActivitiesToRecord share this collection.
				CompList.Add(license.Reviews, m_REVIEWS);
				res = OpenResultPage();
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		/// <summary>
		/// The reviews checked in the list.
		/// </summary>
		protected override ArrayList ActivitiesToRecord()
		{
			ArrayList reviews = new ArrayList();
			ReviewCollection all = (ReviewCollection)CompList.GetByID(m_REVIEWS);
			GridState grid = (GridState)GetControlValue("gReviews");
			// With no grid state the list comes back empty.
			if (grid != null)
			{
				foreach (GridState.GridRow row in grid.SelectedRows)
				{
					// A checked row whose key is not among the licence's reviews is skipped.
					IComponent review = all.FindByKey(row.Cells["ReviewKey"].Value);
					if (review != null)
					{
						reviews.Add(review);
					}
				}
			}
			return reviews;
		}
	}
}
