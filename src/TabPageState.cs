/*
 * Tracks which of five tab pages (site, contact, info, endorsement, details) have had their data
 * loaded. Every flag starts false through the constructor, callers set a flag once its tab is
 * filled, and ResetTabPages clears all five together.
 */
namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// This class is used to track which tab pages have been loaded
	/// by the user.
	/// </summary>
	public class TabPageState
	{
		public TabPageState()
		{
			ResetTabPages();
		}

		private bool _SiteIsLoaded;
		public bool SiteIsLoaded
		{
			get { return _SiteIsLoaded; }
			set { _SiteIsLoaded = value; }
		}

		private bool _ContactIsLoaded;
		public bool ContactIsLoaded
		{
			get { return _ContactIsLoaded; }
			set { _ContactIsLoaded = value; }
		}

		private bool _InfoIsLoaded;
		public bool InfoIsLoaded
		{
			get { return _InfoIsLoaded; }
			set { _InfoIsLoaded = value; }
		}
		
		private bool _EndorsementIsLoaded;
		public bool EndorsementIsLoaded
		{
			get { return _EndorsementIsLoaded; }
			set { _EndorsementIsLoaded = value; }
		}

		private bool _DetailsIsLoaded;
		public bool DetailsIsLoaded
		{
			get { return _DetailsIsLoaded; }
			set { _DetailsIsLoaded = value; }
		}

		public void ResetTabPages()
		{
			// Writes the backing fields directly, so a new tab flag must also be cleared here or
			// it will survive a reset.
			_SiteIsLoaded = false;
			_ContactIsLoaded = false;
			_InfoIsLoaded = false;
			_EndorsementIsLoaded = false;
			_DetailsIsLoaded = false;
		}

	}
}
