// Stand-in for the platform's contact search criteria (Welririx.Resources.ContactSearchItemApplet): a child applet
// shown in a container of a search page, whose fields (a contact's last name, first name, company) it turns into
// filters on the contacts of a licence: its licensee or one of its additional contacts.
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using System;

namespace Welririx.Resources
{
	public class ContactSearchItemApplet : VisualApplet
	{
		private const string Package = "CDR.TradeLicense";
		private static readonly string[][] Fields =
		{
			new[] { "ebContactLastName", "LastName" },
			new[] { "ebContactFirstName", "FirstName" },
			new[] { "ebContactCompany", "CompanyName" },
		};

		/// <summary>Shows the fields of its container.</summary>
		public override Result InitView()
		{
			return Result.Success;
		}

		/// <summary>Adds a filter for each field with a value (the contact's name begins with it); with the operatives of
		/// the searched table given, the order of the results too (by licence number).</summary>
		public override Result GetSearchParams(object p0, DBOperativeCollection searchOp, bool p2)
		{
			if (p0 != null)
			{
				searchOp.Add(new IDOperativeByCommonID(Package, "TradeLicense.LicenseNumber"));
			}
			foreach (string[] field in Fields)
			{
				string value = Convert.ToString(GetControlValue(field[0]) ?? "").Trim();
				if (value.Length == 0) continue;
				DBOperativeCollection either = new DBOperativeCollection();
				either.Add(new IDOperativeByCommonID(Package, "TradeLicense.Licensee.Identity." + field[1], ComparisonOperator.BeginsWithIgnoreCase, value));
				either.Add(new IDOperativeByCommonID(Package, "TradeLicense.LicenseContacts.Contact.Identity." + field[1], ComparisonOperator.BeginsWithIgnoreCase, value));
				searchOp.Add(new IDOpNestCollection(either, Concatinator.Or));
			}
			return Result.Success;
		}

		/// <summary>Empties the fields.</summary>
		public Result CleanUpSeachFields(int p0)
		{
			foreach (string[] field in Fields)
			{
				foreach (object key in new List<object>(KeysEndingWith("_" + field[0])))
				{
					VContext.ControlValues[key] = "";
				}
			}
			return Result.Success;
		}

		private IEnumerable<object> KeysEndingWith(string end)
		{
			foreach (object key in VContext.ControlValues.Keys)
			{
				if (((string)key).EndsWith(end)) yield return key;
			}
		}
	}
}
