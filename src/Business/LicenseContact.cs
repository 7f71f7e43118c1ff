using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Resources;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A contact of a licence (an applicant): the contact, its capacity and type, and whether it is the licensee
	/// (the primary applicant) or the responsible account holder. Saving the licensee's link also makes its contact
	/// the licence's licensee.
	/// </summary>
	[ComponentTable("LicenseContact", "ApplicantKey")]
	public class LicenseContact : Component, ILicenseContact, BusinessLogic.ICommonApplicant
	{
		public int ApplicantKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public IContact Contact { get; set; }
		public Capacity Capacity { get; set; }
		public OtherContactType ContactType { get; set; }
		public bool IsLicensee { get; set; }
		public bool IsRespAccountHolder { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		public string Comments { get; set; }

		IComponentCode ILicenseContact.Capacity { get { return Capacity; } }

		/// <summary>The licensee is the licence's primary applicant.</summary>
		[ComponentColumn("IsLicensee")]
		public bool IsPrimary
		{
			get { return IsLicensee; }
			set { IsLicensee = value; }
		}

		/// <summary>The licence, as the common CDR logic sees the application of an applicant.</summary>
		public ICommonApplication CommonApplication
		{
			get { return TradeLicense; }
			set { TradeLicense = value as ITradeLicense; }
		}

		int ICommonApplicant.PrimaryKey
		{
			get { return ApplicantKey; }
			set { ApplicantKey = value; }
		}

		/// <summary>Whether the other applicant names the same contact.</summary>
		public bool CompareApplicant(ICommonApplicant other)
		{
			return other != null && other.Contact.ContactKey == Contact.ContactKey;
		}

		public void CopyFrom(ILicenseContact licenseContact)
		{
			base.CopyFrom(licenseContact);
		}

		/// <summary>Copies another contact; with copyKey false the key stays, with copyLicense false the licence stays.</summary>
		public void CopyFrom(ILicenseContact anContact, bool copyKey, bool copyLicense)
		{
			int key = ApplicantKey;
			ITradeLicense license = TradeLicense;
			base.CopyFrom(anContact);
			if (!copyKey) ApplicantKey = key;
			if (!copyLicense) TradeLicense = license;
		}

		/// <summary>Stores the contact as a new link of its licence.</summary>
		internal Result Add()
		{
			Result res = Result.Success;
			ApplicantKey = 1;
			res = Insert();
			if (res.IsSuccess) res = SetLicensee();
			return res;
		}

		/// <summary>Saves the link; a new one (key 1 or less) is added.</summary>
		public override Result Update()
		{
			Result res = Result.Success;
			if (ApplicantKey <= 1) return Add();
			res = base.Update();
			if (res.IsSuccess && !res.IsNoDataFound) res = SetLicensee();
			return res;
		}

		/// <summary>The licensee's contact is the licence's licensee.</summary>
		private Result SetLicensee()
		{
			Result res = Result.Success;
			if (IsLicensee && TradeLicense.TradeLicenseKey > 1 && Contact.ContactKey > 1)
			{
				Welririx.Core.Data.DataStore.Execute("UPDATE TradeLicense SET Licensee = @p0 WHERE TradeLicenseKey = @p1", Contact.ContactKey, TradeLicense.TradeLicenseKey);
			}
			return res;
		}

		public Result DeleteLicenseContact()
		{
			return DeleteRow();
		}

		/// <summary>
		/// The licences whose licensee has this contact's contractor ID: key, number, type, status (TRADELICSTATUS)
		/// and expiry, in one table.
		/// </summary>
		public Result LoadTradeLicenseInfoByLicensee(out DataSetPager lookupData)
		{
			Result res = Result.Success;
			lookupData = new DataSetPager();
			lookupData.Tables.Add(new DataTablePager(DataStore.Query("SELECT TRADELICENSEKEY, LICENSENUMBER, LICENSETYPE, TRADELICSTATUS, EXPIREDATETIME"
				+ " FROM trade_lic_apt_info_appl_all_na WHERE CONTRACTORID = @p0 ORDER BY LICENSENUMBER", Contact.Identity.ContractorId)));
			return res;
		}
	}

	/// <summary>
	/// The contacts of a licence; for the common CDR logic, its contact links.
	/// </summary>
	public class LicenseContactCollection : ComponentCollection, ILicenseContactCollection, ICommonApplicantCollection
	{
		/// <summary>Takes the items of another collection (the same contacts).</summary>
		public void CopyFrom(ILicenseContactCollection licenseContacts)
		{
			Clear();
			foreach (ILicenseContact contact in licenseContacts)
			{
				base.Add(contact);
			}
		}

		public Result Add(ILicenseContact newContact)
		{
			return base.Add(newContact);
		}

		public Result Add(ICommonApplicant comPrimaryApplicant)
		{
			return base.Add(comPrimaryApplicant);
		}

		public void Remove(ILicenseContact il)
		{
			base.Remove(il);
		}

		public Result Remove(ICommonApplicant oOldPrimary)
		{
			return base.Remove(oOldPrimary);
		}

		/// <summary>Takes a contact out of the licence; the stored link of a stored licence is deleted.</summary>
		public void RemoveByKey(int applicantKey)
		{
			LicenseContact contact = FindByKey(applicantKey) as LicenseContact;
			if (contact != null && applicantKey > 1 && Owner != null && Owner.HasKey)
			{
				contact.DeleteLicenseContact();
			}
			base.RemoveByKey(applicantKey);
		}

		public Result FindByKey(object key, ref ILicenseContact oEnt)
		{
			oEnt = base.FindByKey(key) as ILicenseContact;
			return oEnt == null ? Result.NoDataFound : Result.Success;
		}

		/// <summary>The contact that holds the account; NoDataFound when none does.</summary>
		public Result GetRespAccountHolder(out ILicenseContact currRespAccountHolder)
		{
			currRespAccountHolder = null;
			foreach (ILicenseContact contact in this)
			{
				if (contact.IsRespAccountHolder)
				{
					currRespAccountHolder = contact;
					return Result.Success;
				}
			}
			return Result.NoDataFound;
		}
	}

	/// <summary>
	/// The capacity of a licence contact (owner, manager, agent); the code is its key.
	/// </summary>
	[ComponentTable("Capacity", "Code")]
	public class Capacity : Component, IComponentCode
	{
		public string Code { get; set; }
		public string Description { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}
}
