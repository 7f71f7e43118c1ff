using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Attachments;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Common.DataBridge;
using Welririx.Core.BatchProcessing;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseType : BusinessLogic.ILicenseTypeBase
	{
		DateTime ExpireDate { get; }
		bool IsLoaded { get; }
		ILicenseCategoryCollection LicenseCategories { get; }
		string LicenseType { get; set; }
		int LicenseTypeKey { get; set; }
		IComponentCollection PeriodicInspectionScheduleSetups { get; }
		bool ProcessCollectionsRecursively { set; }
		void Clear();
		void Load();
		Result LoadByID();
		Result LoadByKey();
		CDRRespAccountHolder RespAccountHolder { set; }
		ILicenseDetailTypeCollection LicenseDetailTypes { get; }
		bool HasSupervisorOverride { get; }
		object Description { get; }
		string StandardOperatingProcedure { get; }
	}
}
