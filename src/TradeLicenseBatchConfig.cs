/*
 * Plain settings object for the trade license batch task, turned into XML and back by
 * XmlSerializer in TaskScheduleControlApplet.
 */
using System;
using System.Xml.Serialization;

using Welririx.Core;
using CCL=Welririx.Core.CCL;
using Welririx.Util;
using Welririx.Resources;
using Welririx.Resources.SP;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Workflow batch task configuration class.
	/// </summary>
	[Serializable]
	public class TradeLicenseBatchConfig
	{
        /// <summary>
        /// Public fields with a public parameterless constructor are what XmlSerializer writes and
        /// reads; strings start empty and counts start at zero.
        /// </summary>
        public string LicenseType = string.Empty;
        public string LicenseCategory = string.Empty;
        public string Priority = string.Empty;
        public string Licensee = string.Empty;
        public int nNumOfDays = 0;
		/// <summary>
		/// Read from and written to the ebNumOfRec box.
		/// </summary>
		public int nNumOfRecsToCommit = 0;


		//--
		//-- Required constructor
		//--
		public TradeLicenseBatchConfig()
		{
		}
	}

}
