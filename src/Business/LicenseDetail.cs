using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A detail (additional information record) of a licence, of one of its type's detail types.
	/// </summary>
	public class LicenseDetail : Component, ILicenseDetail
	{
		public int LicenseDetailKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public ILicenseDetailType LicenseDetailType { get; set; }
		public string Comments { get; set; }

		public Result CopyFrom(ILicenseDetail detail)
		{
			return base.CopyFrom(detail);
		}

		/// <summary>Stores the detail as a new row of its licence, and reads it back with its type.</summary>
		public Result AddLicenseDetail()
		{
			Result res = Result.Success;
			LicenseDetailKey = 1;
			res = Insert();
			if (res.IsSuccess)
			{
				res = LoadByKey();
			}
			return res;
		}

		/// <summary>Removes the detail's row.</summary>
		public Result DeleteLicenseDetail()
		{
			return DeleteRow();
		}

		/// <summary>Writes the detail's values; each value that changed goes into the detail's change log.</summary>
		public Result UpdateLicenseDetail()
		{
			Result res = Result.Success;
			LicenseDetail stored = new LicenseDetail();
			stored.LicenseDetailKey = LicenseDetailKey;
			res = stored.LoadByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				res = Update();
			}
			if (res.IsSuccess && !res.IsNoDataFound && stored.Comments != Comments)
			{
				res = LicenseDetailLog.AddFor(this, "Comments: " + Comments);
			}
			return res;
		}
	}

	/// <summary>
	/// The details of a licence, or a set of details being copied.
	/// </summary>
	public class LicenseDetailCollection : ComponentCollection, ILicenseDetailCollection
	{
		object ILicenseDetailCollection.Count { get { return Count; } }

		ILicenseDetail ILicenseDetailCollection.this[int i0] { get { return (ILicenseDetail)this[i0]; } }

		public Result Add(ILicenseDetail copiedDetail)
		{
			return base.Add(copiedDetail);
		}

		public void RemoveByKey(int nKey)
		{
			base.RemoveByKey(nKey);
		}

		/// <summary>A new collection with the same details, in the display order of their types.</summary>
		public Result GetSortedListByDisplayOrder(out ILicenseDetailCollection sorted)
		{
			LicenseDetailCollection result = new LicenseDetailCollection();
			foreach (LicenseDetail detail in this.Cast<LicenseDetail>().OrderBy(Order))
			{
				result.Add(detail);
			}
			sorted = result;
			return Result.Success;
		}

		private static int Order(LicenseDetail detail)
		{
			LicenseDetailType type = detail.LicenseDetailType as LicenseDetailType;
			return type == null ? 0 : type.DisplayOrder;
		}

		/// <summary>Reads the details of the licence again.</summary>
		void ILicenseDetailCollection.LoadByKey()
		{
			Reset();
			Load();
		}
	}

	/// <summary>
	/// A kind of detail of a licence type: whether it is added when a licence starts (shown on the start page, with
	/// no milestone or the first one) and the dates it is in effect.
	/// </summary>
	public class LicenseDetailType : Component, ILicenseDetailType
	{
		public int LicenseDetailTypeKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public string Description { get; set; }
		/// <summary>The class of the agency page that holds the detail's own fields; blank for none.</summary>
		public string ClassName { get; set; }
		public bool IsShownInStartLicense { get; set; }
		public ILicenseProcessState AddOnProcessState { get; set; }
		public IFormula AddOnConditionFormula { get; set; }
		public IAccessItem AccessItem { get; set; }
		public int DisplayOrder { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		/// <summary>In effect today: from its effective date (if any) until before its expiry date (if any).</summary>
		public bool IsEffective
		{
			get
			{
				DateTime today = ServerApplication.GetDateToday();
				return (IsEmptyValue(EffectiveDate) || EffectiveDate.Date <= today) && (IsEmptyValue(ExpireDate) || ExpireDate.Date > today);
			}
		}
	}

	/// <summary>
	/// The detail types of a licence type, or a set of them.
	/// </summary>
	public class LicenseDetailTypeCollection : ComponentCollection, ILicenseDetailTypeCollection
	{
		public void Add(ILicenseDetailType detailType)
		{
			base.Add(detailType);
		}
	}
}
