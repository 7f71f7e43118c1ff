// Stand-in for the platform's CDR application (Welririx.CDR.Application): the row behind a licence that its
// billing account, fees, payments and attachments hang on.
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class Application : Component, IApplication
	{
		public int ApplicationKey { get; set; }
		public int Account { get; set; }
		/// <summary>Set when the application was kept, with its fees, after its last licence was deleted.</summary>
		public bool IsDeleted { get; set; }
		public ApplicationAttachmentCollection ApplicationAttachments { get; set; }
		IComponentCollection IApplication.ApplicationAttachments { get { return ApplicationAttachments; } }

		/// <summary>Stores a new application with the links of its attachments.</summary>
		public Result Add()
		{
			ApplicationKey = 1;
			Result res = Insert();
			foreach (ApplicationAttachment attachment in ApplicationAttachments)
			{
				attachment.Application = this;
				if (res.IsSuccess) res = attachment.Add();
			}
			return res;
		}
		public IComponentCollection Payments { get { throw new NotImplementedException(); } }

		/// <summary>The application's fees, read from the table on each use.</summary>
		public IComponentCollection Fees
		{
			get { return LoadOwn(new FeeCollection { Application = ApplicationKey }); }
		}
		/// <summary>Its deposit fees.</summary>
		public IComponentCollection Deposits
		{
			get { return LoadOwn(new FeeCollection { Application = ApplicationKey, IsDeposit = true }); }
		}
		public IComponentCollection FeePayments
		{
			get { return LoadOwn(new FeePaymentCollection { Application = ApplicationKey }); }
		}
		public IComponentCollection FeeTransactions
		{
			get { return LoadOwn(new FeeTransactionCollection { Application = ApplicationKey }); }
		}

		/// <summary>What is still to pay of the fees.</summary>
		public decimal TotalUnpaidFees
		{
			get
			{
				decimal total = 0;
				foreach (Fee fee in Fees) total += fee.Balance;
				return total;
			}
		}
		/// <summary>What has been paid of the fees.</summary>
		public decimal TotalPaidFees
		{
			get
			{
				decimal total = 0;
				foreach (Fee fee in Fees) total += fee.AmountPaid;
				return total;
			}
		}
		/// <summary>What the awaiting and paid payments brought beyond the fees.</summary>
		public decimal TotalOverpayments
		{
			get
			{
				decimal total = 0;
				foreach (FeePayment p in FeePayments)
				{
					if (p.PaymentStatus == PaymentStatus.Awaiting || p.PaymentStatus == PaymentStatus.Paid) total += p.Overpayment;
				}
				return total;
			}
		}
		/// <summary>What the deposit fees still hold.</summary>
		public decimal TotalDeposits
		{
			get
			{
				decimal total = 0;
				foreach (Fee fee in Deposits) total += fee.DepositBalance;
				return total;
			}
		}

		/// <summary>Removes the application's row.</summary>
		public Result Delete()
		{
			return DeleteRow();
		}

		/// <summary>Loads a collection of this application's rows; empty for an application not stored.</summary>
		private IComponentCollection LoadOwn(ComponentCollection items)
		{
			if (HasKey) items.Load();
			else items.Clear();
			return items;
		}

		public Result CheckBeforeChangingBillingAccount()
		{
			throw new NotImplementedException();
		}
		public Result LoadFeeTransactionsBilling(ref DataTable transactionsData)
		{
			throw new NotImplementedException();
		}
	}
}
