using System.Collections;
using System.Data;
using Welririx.Core.Data;
using Welririx.Core;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Deleting a licence, and the fees and payments of its application.
	/// </summary>
	public partial class TradeLicense
	{
		/// <summary>The result code of a licence that cannot be deleted.</summary>
		public const int CannotDeleteCode = 6012;

		/// <summary>
		/// Deletes the licence and the rows that belong to it; 6012 while other licences have it as their parent.
		/// Its application goes too when no other licence shares it, unless it has fees: then it stays, marked deleted.
		/// </summary>
		public Result DeleteTradeLicense()
		{
			Result res = Result.Success;
			if (ChildRelationships.Count > 0)
			{
				return new Result(this, CannotDeleteCode, ResultSeverity.Error, "Other licenses have this license as their parent.");
			}
			Welririx.CDR.Application app = (Welririx.CDR.Application)Application;
			BeginTransaction("DeleteTradeLicense");
			try
			{
				// The rows of other tables that refer to the licence.
				foreach (DataRow table in DataStore.Query("SELECT name FROM sqlite_master WHERE type = 'table'").Rows)
				{
					string name = (string)table["name"];
					foreach (DataRow fk in DataStore.Query("PRAGMA foreign_key_list(\"" + name + "\")").Rows)
					{
						if ((string)fk["table"] == "TradeLicense" && name != "TradeLicense")
						{
							DataStore.Execute("DELETE FROM \"" + name + "\" WHERE \"" + fk["from"] + "\" = @p0", TradeLicenseKey);
						}
					}
				}
				res = DeleteRow();
				if (res.IsSuccess && app.HasKey && Convert.ToInt32(DataStore.Scalar("SELECT COUNT(*) FROM TradeLicense WHERE Application = @p0", app.ApplicationKey)) == 0)
				{
					if (app.Fees.Count > 0)
					{
						app.IsDeleted = true;
						res = app.Update();
					}
					else
					{
						res = app.Delete();
					}
				}
				if (res.IsSuccess)
				{
					CommitTransaction("DeleteTradeLicense");
				}
				else
				{
					RollBackTransaction("DeleteTradeLicense");
				}
			}
			catch (Exception)
			{
				RollBackTransaction("DeleteTradeLicense");
				throw;
			}
			return res;
		}

		#region Fees and payments

		/// <summary>
		/// Adds a fee (its description and amount, or a deposit) to the licence's application; a licence without
		/// one gets its application with its first fee.
		/// </summary>
		public Result AddFee(Fee fee)
		{
			Result res = Result.Success;
			if (fee.Amount <= 0)
			{
				return new Result(this, 1, ResultSeverity.Error, "The amount must be more than 0.");
			}
			if (ApplicationKeyOf(Application) <= 1)
			{
				Welririx.CDR.Application app = new Welririx.CDR.Application();
				res = app.Add();
				Application = app;
				res += Update();
			}
			if (res.IsSuccess)
			{
				fee.Application = Application.ApplicationKey;
				fee.Value = fee.Amount;
				fee.Quantity = 1;
				fee.AmountPaid = 0;
				fee.DepositBalance = 0;
				fee.FeeStatus = Fee.Unpaid;
				fee.AppliedBy = UserName;
				fee.AppliedDate = ServerApplication.GetDateNow();
				res = fee.Add();
				res += AddFeeTransaction("Fee", fee, null, fee.Amount, "");
			}
			return res;
		}

		/// <summary>
		/// Pays the unpaid fees, oldest first, with a payment; what no fee takes is its overpayment. The payment
		/// awaits confirmation unless the licence template confirms payments automatically.
		/// </summary>
		public Result PayFees(FeePayment payment)
		{
			PaymentStatus status = PaymentStatus.Awaiting;
			ITemplateSetup template = (ITemplateSetup)ServerApplication.NewComponent("Welririx.CDR.TemplateSetup", null, CurrentUser);
			if (template != null)
			{
				template.PrimaryKey = CDRProductFamily.CDR_TLIC;
				if (template.LoadByKey().IsSuccess && template.IsAutomaticConfirmationOn)
				{
					status = PaymentStatus.Paid;
				}
			}
			return ApplyPayment(payment, status);
		}

		private Result ApplyPayment(FeePayment payment, PaymentStatus status)
		{
			Result res = Result.Success;
			if (payment.PaymentAmount <= 0)
			{
				return new Result(this, 1, ResultSeverity.Error, "The amount must be more than 0.");
			}
			if (ApplicationKeyOf(Application) <= 1)
			{
				return new Result(this, 1, ResultSeverity.Error, "License # " + LicenseNumber + " has no fees.");
			}
			payment.Application = Application.ApplicationKey;
			payment.PaymentStatus = status;
			payment.PaymentDate = ServerApplication.GetDateNow();
			payment.Overpayment = payment.PaymentAmount;
			res = payment.Add();
			foreach (Fee fee in Application.Fees)
			{
				decimal part = Math.Min(fee.Balance, payment.Overpayment);
				if (part > 0 && res.IsSuccess)
				{
					fee.AmountPaid += part;
					if (fee.IsDeposit)
					{
						fee.DepositBalance += part;
					}
					fee.SetPaidStatus();
					payment.Overpayment -= part;
					res += fee.Update();
					res += AddFeeTransaction("Payment", fee, payment, part, payment.Comments);
				}
			}
			res += payment.Update();
			return res;
		}

		/// <summary>
		/// Voids a payment that awaits confirmation: what it paid of the fees is unpaid again.
		/// </summary>
		public Result VoidPayment(IFeePayment fp)
		{
			return UndoPayment(fp, PaymentStatus.Awaiting, PaymentStatus.Void, "Only a payment awaiting confirmation can be voided.");
		}

		/// <summary>
		/// Reverses a paid (confirmed) payment: what it paid of the fees is unpaid again.
		/// </summary>
		public Result ReversePayment(IFeePayment fp)
		{
			return UndoPayment(fp, PaymentStatus.Paid, PaymentStatus.Reverse, "Only a paid payment can be reversed.");
		}

		private Result UndoPayment(IFeePayment fp, PaymentStatus from, PaymentStatus to, string refusal)
		{
			Result res = Result.Success;
			FeePayment payment = new FeePayment();
			payment.PaymentKey = fp.PaymentKey;
			res = payment.LoadByKey();
			if (res.IsSuccess && payment.PaymentStatus != from)
			{
				return new Result(this, 1, ResultSeverity.Error, refusal);
			}
			if (res.IsSuccess)
			{
				FeeTransactionCollection paid = new FeeTransactionCollection();
				paid.Application = payment.Application;
				paid.Payment = payment.PaymentKey;
				res = paid.Load();
				foreach (FeeTransaction t in paid)
				{
					// A refunded or cleared deposit stays as it is.
					if (t.TransactionType == "Payment" && t.Fee.LoadByKey().IsSuccess && t.Fee.FeeStatus != Fee.Refunded && t.Fee.FeeStatus != Fee.Cleared)
					{
						t.Fee.AmountPaid = Math.Max(0, t.Fee.AmountPaid - t.Amount);
						t.Fee.DepositBalance = Math.Max(0, t.Fee.DepositBalance - t.Amount);
						t.Fee.SetPaidStatus();
						res += t.Fee.Update();
					}
				}
				payment.PaymentStatus = to;
				payment.Overpayment = 0;
				res += payment.Update();
				res += AddFeeTransaction(to.ToString(), null, payment, payment.PaymentAmount, "");
			}
			return res;
		}

		/// <summary>
		/// Confirms a payment that awaits confirmation: it is paid.
		/// </summary>
		public Result ConfirmPayment(IFeePayment fp)
		{
			Result res = Result.Success;
			FeePayment payment = new FeePayment();
			payment.PaymentKey = fp.PaymentKey;
			res = payment.LoadByKey();
			if (res.IsSuccess && payment.PaymentStatus != PaymentStatus.Awaiting)
			{
				return new Result(this, 1, ResultSeverity.Error, "Only a payment awaiting confirmation can be confirmed.");
			}
			if (res.IsSuccess)
			{
				payment.PaymentStatus = PaymentStatus.Paid;
				res = payment.Update();
				res += AddFeeTransaction("Confirm", null, payment, payment.PaymentAmount, "");
			}
			return res;
		}

		/// <summary>
		/// Refunds part or all of what was paid of a fee: the fee (its amount and value) and its paid amount go down by
		/// the refund.
		/// </summary>
		public Result RefundFee(Fee fee, decimal amount, string reason)
		{
			Result res = Result.Success;
			if (amount <= 0 || amount > fee.AmountPaid)
			{
				return new Result(this, 1, ResultSeverity.Error, "The refund must be more than 0 and no more than the " + fee.AmountPaid.ToString("N") + " paid.");
			}
			fee.AmountPaid -= amount;
			fee.Amount -= amount;
			if (fee.Quantity != 0)
			{
				// What is refunded is no longer charged: a recalculation keeps it so.
				fee.Value = fee.Amount / fee.Quantity;
			}
			fee.DepositBalance = Math.Max(0, fee.DepositBalance - amount);
			fee.SetPaidStatus();
			if (fee.Amount == 0)
			{
				fee.FeeStatus = Fee.Refunded;
			}
			res = fee.Update();
			res += AddFeeTransaction("Refund", fee, null, amount, reason);
			return res;
		}

		/// <summary>
		/// Waives what is still to pay of a fee.
		/// </summary>
		public Result WaiveFee(Fee fee, string reason)
		{
			Result res = Result.Success;
			decimal balance = fee.Balance;
			if (balance <= 0)
			{
				return new Result(this, 1, ResultSeverity.Error, "The fee has nothing left to pay.");
			}
			fee.FeeStatus = Fee.Waived;
			res = fee.Update();
			res += AddFeeTransaction("Waive", fee, null, balance, reason);
			return res;
		}

		/// <summary>
		/// Sets a fee's amount by hand; it cannot go below what has been paid of it.
		/// </summary>
		public Result AdjustFee(Fee fee, decimal amount, string reason)
		{
			Result res = Result.Success;
			if (amount < fee.AmountPaid || fee.FeeStatus == Fee.Waived)
			{
				return new Result(this, 1, ResultSeverity.Error, "The amount cannot be less than the " + fee.AmountPaid.ToString("N") + " paid, and a waived fee stays as it is.");
			}
			decimal change = amount - fee.Amount;
			fee.Amount = amount;
			fee.SetPaidStatus();
			res = fee.Update();
			res += AddFeeTransaction("Adjust", fee, null, change, reason);
			return res;
		}

		/// <summary>
		/// Sets the amount of each fee that is not settled back to its value times its quantity.
		/// </summary>
		public Result RecalculateFees(string reason)
		{
			Result res = Result.Success;
			foreach (Fee fee in Application.Fees)
			{
				decimal amount = fee.Value * fee.Quantity;
				if (amount != fee.Amount && amount >= fee.AmountPaid && (fee.FeeStatus == Fee.Unpaid || fee.FeeStatus == Fee.Paid))
				{
					decimal change = amount - fee.Amount;
					fee.Amount = amount;
					fee.SetPaidStatus();
					res += fee.Update();
					res += AddFeeTransaction("Recalculate", fee, null, change, reason);
				}
			}
			return res;
		}

		/// <summary>
		/// Pays out an amount of the overpayment, newest payments first.
		/// </summary>
		public Result RefundOverpayment(decimal amount, string reason)
		{
			return TakeOverpayment(amount, "Refund Overpayment", reason);
		}

		/// <summary>
		/// Moves an amount of the overpayment to another licence, where it pays that licence's fees.
		/// </summary>
		public Result TransferOverpayment(decimal amount, TradeLicense target, string reason)
		{
			Result res = Result.Success;
			if (target.TradeLicenseKey == TradeLicenseKey)
			{
				return new Result(this, 1, ResultSeverity.Error, "Choose another license to transfer the overpayment to.");
			}
			res = TakeOverpayment(amount, "Transfer Overpayment", "To License # " + target.LicenseNumber + ". " + reason);
			if (res.IsSuccess)
			{
				FeePayment payment = new FeePayment();
				payment.PaymentAmount = amount;
				payment.PaymentMethod = "Transfer";
				payment.Comments = "From License # " + LicenseNumber;
				res = target.ApplyPayment(payment, PaymentStatus.Paid);
			}
			return res;
		}

		private Result TakeOverpayment(decimal amount, string type, string reason)
		{
			Result res = Result.Success;
			Welririx.CDR.Application app = (Welririx.CDR.Application)Application;
			if (amount <= 0 || amount > app.TotalOverpayments)
			{
				return new Result(this, 1, ResultSeverity.Error, "The amount must be more than 0 and no more than the overpayment of " + app.TotalOverpayments.ToString("N") + ".");
			}
			ArrayList payments = new ArrayList();
			foreach (FeePayment p in app.FeePayments)
			{
				payments.Insert(0, p);
			}
			foreach (FeePayment p in payments)
			{
				decimal part = Math.Min(p.Overpayment, amount);
				if (part > 0 && (p.PaymentStatus == PaymentStatus.Awaiting || p.PaymentStatus == PaymentStatus.Paid))
				{
					p.Overpayment -= part;
					amount -= part;
					res += p.Update();
					res += AddFeeTransaction(type, null, p, part, reason);
				}
			}
			return res;
		}

		/// <summary>
		/// Pays back the balance of each deposit.
		/// </summary>
		public Result RefundDeposits(string reason)
		{
			return EndDeposits(Fee.Refunded, "Refund Deposit", reason);
		}

		/// <summary>
		/// Clears the balance of each deposit (it is kept, not paid back).
		/// </summary>
		public Result ClearDeposits(string reason)
		{
			return EndDeposits(Fee.Cleared, "Clear Deposit", reason);
		}

		private Result EndDeposits(string status, string type, string reason)
		{
			Result res = Result.Success;
			foreach (Fee fee in ((Welririx.CDR.Application)Application).Deposits)
			{
				if (fee.DepositBalance > 0)
				{
					decimal balance = fee.DepositBalance;
					fee.DepositBalance = 0;
					fee.FeeStatus = status;
					res += fee.Update();
					res += AddFeeTransaction(type, fee, null, balance, reason);
				}
			}
			return res;
		}

		private Result AddFeeTransaction(string type, Fee fee, FeePayment payment, decimal amount, string reason)
		{
			FeeTransaction t = new FeeTransaction();
			t.Application = Application.ApplicationKey;
			t.Fee = fee ?? t.Fee;
			t.Payment = payment ?? t.Payment;
			t.TransactionType = type;
			t.Amount = amount;
			t.TransactionDate = ServerApplication.GetDateNow();
			t.Reason = reason ?? "";
			t.EnteredBy = UserName;
			return t.Add();
		}

		private string UserName
		{
			get { return CurrentUser == null ? "" : CurrentUser.UserName; }
		}

		private static int ApplicationKeyOf(IApplication app)
		{
			return app == null ? 0 : app.ApplicationKey;
		}

		#endregion
	}
}
