using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.CDR;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Starting a licence: numbering, first milestone, contacts and details, copies.
	/// </summary>
	public partial class TradeLicense
	{
		/// <summary>Numbering is not set up for the type (no numbering row).</summary>
		public const long GenNumberingMissingCode = 2432971;
		/// <summary>The licence was saved, but its type has no first milestone.</summary>
		public const long InitialStatusErrorCode = 3880996;

		/// <summary>The licence's contacts, as the common CDR logic sees its contact links.</summary>
		public ICommonApplicantCollection ContactLinks { get { return LicenseContacts as ICommonApplicantCollection; } }

		/// <summary>Copies another licence's values; the copy gets an application of its own.</summary>
		public Result CopyFrom(ITradeLicense copyApp)
		{
			Result res = Result.Success;
			res = base.CopyFrom(copyApp);
			Application = new Welririx.CDR.Application();
			return res;
		}

		/// <summary>The licensee (primary applicant) among the contacts; NoDataFound when there is none.</summary>
		public Result GetPrimaryApplicant(ref ICommonApplicant oPrimary)
		{
			oPrimary = null;
			foreach (ILicenseContact contact in LicenseContacts)
			{
				if (contact.IsLicensee)
				{
					oPrimary = contact;
					return Result.Success;
				}
			}
			return Result.NoDataFound;
		}
		Result BusinessLogic.ICommonApplication.GetPrimaryApplicant(out BusinessLogic.ICommonApplicant otherApplicant)
		{
			ICommonApplicant primary = null;
			Result r = GetPrimaryApplicant(ref primary);
			otherApplicant = primary as BusinessLogic.ICommonApplicant;
			return r;
		}

		/// <summary>Adds the details that a licence of its type starts with (shown on start, no milestone or the
		/// first one, in effect, and with a condition formula only when it is met) and that it lacks yet. A new
		/// detail gets a working key (2, 3, ...) until the licence is saved.</summary>
		public Result AddStartLicenseDetails()
		{
			Result res = Result.Success;
			foreach (ILicenseDetailType type in LicenseType.LicenseDetailTypes)
			{
				if (!type.IsShownInStartLicense || !type.IsEffective
					|| !(type.AddOnProcessState.IsInitialProcessState || type.AddOnProcessState.Code.Trim() == ""))
				{
					continue;
				}
				if (type.AddOnConditionFormula.HandlerKey > 1)
				{
					object retVal = null;
					res = ServerApplication.InvokeSpecificEvent(type.AddOnConditionFormula.HandlerKey, CurrentUser.UserInfo, ref retVal, new object[] { this });
					if (!res.IsSuccess || !(retVal is bool) || !(bool)retVal)
					{
						continue;
					}
				}
				bool present = false;
				foreach (ILicenseDetail detail in Details)
				{
					if (detail.LicenseDetailType.LicenseDetailTypeKey == type.LicenseDetailTypeKey)
					{
						present = true;
						break;
					}
				}
				if (!present)
				{
					LicenseDetail detail = new LicenseDetail();
					detail.CurrentUser = CurrentUser;
					detail.TradeLicense = this;
					detail.LicenseDetailType = type;
					detail.LicenseDetailKey = Convert.ToInt32(Details.Count) + 1;
					res = Details.Add(detail);
				}
			}
			return res;
		}

		/// <summary>Saves the new licence in one transaction: the next number of its type, its type's first
		/// milestone and that milestone's status, its application, its licensee, contacts and details. Without a
		/// numbering row nothing is saved (GenNumberingMissingCode); without a first milestone the licence is saved
		/// and InitialStatusErrorCode is answered.</summary>
		public Result AddTradeLicense()
		{
			Result res = Result.Success;
			const string transaction = "AddTradeLicense";
			Result milestone = Result.Success;
			res = BeginTransaction(transaction);
			try
			{
				res = TakeNextLicenseNumber();
				if (res.IsSuccess)
				{
					milestone = SetInitialMilestone();
					res = ((Welririx.CDR.Application)Application).Add();
				}
				if (res.IsSuccess)
				{
					ICommonApplicant primary = null;
					GetPrimaryApplicant(ref primary);
					if (primary != null)
					{
						Licensee.ContactKey = primary.Contact.ContactKey;
					}
					TradeLicenseKey = 1;
					res = Insert();
				}
				if (res.IsSuccess)
				{
					foreach (LicenseContact contact in LicenseContacts)
					{
						// A contact link without a contact (an empty licensee) is not kept.
						if (contact.Contact.ContactKey <= 1)
						{
							continue;
						}
						contact.TradeLicense = this;
						res = contact.Add();
						if (!res.IsSuccess) break;
					}
				}
				if (res.IsSuccess)
				{
					foreach (LicenseDetail detail in Details)
					{
						detail.TradeLicense = this;
						res = detail.AddLicenseDetail();
						if (!res.IsSuccess) break;
					}
				}
				if (res.IsSuccess)
				{
					res = CommitTransaction(transaction);
					res += milestone;
				}
				else
				{
					RollBackTransaction(transaction);
					TradeLicenseKey = 1;
					LicenseNumber = "";
				}
			}
			catch (Exception e)
			{
				RollBackTransaction(transaction);
				TradeLicenseKey = 1;
				LicenseNumber = "";
				res = new Result(-1, ResultSeverity.Error, e);
			}
			return res;
		}

		/// <summary>Gives the licence the next number of its type's numbering row (or of the row for every type) and
		/// counts it on.</summary>
		private Result TakeNextLicenseNumber()
		{
			Result res = Result.Success;
			DataTable setup = DataStore.Query("SELECT LicenseNumberSetupKey, Prefix, NextNumber FROM LicenseNumberSetup WHERE LicenseType = @p0 OR LicenseType IS NULL ORDER BY LicenseType IS NULL", LicenseType.LicenseTypeKey);
			if (setup.Rows.Count == 0)
			{
				return new Result(GenNumberingMissingCode, ResultSeverity.Error, "No license numbering is set up for license type " + LicenseType.LicenseType + ".");
			}
			DataRow row = setup.Rows[0];
			long next = Convert.ToInt64(row["NextNumber"]);
			LicenseNumber = Convert.ToString(row["Prefix"]) + next;
			DataStore.Execute("UPDATE LicenseNumberSetup SET NextNumber = @p0 WHERE LicenseNumberSetupKey = @p1", next + 1, row["LicenseNumberSetupKey"]);
			return res;
		}

		/// <summary>Puts the licence at its type's first milestone, with that milestone's status.</summary>
		private Result SetInitialMilestone()
		{
			object key = DataStore.Scalar("SELECT ProcessStateKey FROM LicenseProcessState WHERE LicenseType = @p0 AND IsInitialProcessState = 1 ORDER BY Sequence", LicenseType.LicenseTypeKey);
			if (key == null)
			{
				return new Result(InitialStatusErrorCode, ResultSeverity.Error, "License type " + LicenseType.LicenseType + " has no initial milestone.");
			}
			ProcessState.ProcessStateKey = Convert.ToInt32(key);
			Result res = ProcessState.LoadByKey();
			TradeStatus.Code = ProcessState.TradeStatus.Code;
			res += TradeStatus.LoadByKey();
			return res;
		}

		/// <summary>Keeps the licensee of a saved licence the contact of its licensee link, then saves it.</summary>
		public override Result Update()
		{
			object licensee = DataStore.Scalar("SELECT Contact FROM LicenseContact WHERE TradeLicense = @p0 AND IsLicensee = 1 ORDER BY ApplicantKey", TradeLicenseKey);
			if (licensee != null)
			{
				Licensee.ContactKey = Convert.ToInt32(licensee);
			}
			return base.Update();
		}

		/// <summary>Drops the agency extensions of the licence and of its details.</summary>
		public Result ClearAgencyChildren()
		{
			Children.Clear();
			foreach (LicenseDetail detail in Details)
			{
				detail.Children.Clear();
			}
			return Result.Success;
		}
		public Result ProcessBillingAccountTransfer(BusinessLogic.ISupervisorApproval spr, BillingAccountChangeTransferType changeAccountTransferType)
		{
			throw new NotImplementedException();
		}
	}
}
