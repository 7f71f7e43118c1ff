using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Licence categories; those of a licence type are the ones linked to it.
	/// </summary>
	public class LicenseCategoryCollection : ComponentCollection, ILicenseCategoryCollection
	{
		/// <summary>
		/// Loads the categories linked to the owning licence type, or every category without one.
		/// </summary>
		public override Result Load()
		{
			Result res = Result.Success;
			ILicenseType type = Owner as ILicenseType;
			if (type != null)
			{
				DBOperativeCollection wheres = new DBOperativeCollection();
				wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseType.LicenseTypeKey", ComparisonOperator.EqualsWithCase, type.LicenseTypeKey));
				res = Load(wheres);
			}
			else
			{
				res = base.Load();
			}
			return res;
		}

		public Result Add(ILicenseCategory item)
		{
			return base.Add(item);
		}
		void ILicenseCategoryCollection.Add(IComponent item)
		{
			base.Add(item);
		}
		void ILicenseCategoryCollection.Clear()
		{
			base.Clear();
		}
	}
}
