// Stand-in for the platform's contact control (Welririx.Resources.ContactControlApplet): a child applet shown in a
// container of its parent's view, where the user enters a contact (a new one is added to the contacts, a shown one
// is saved with its changes) or picks one by its number. Its PrimaryKey is the contact's key; the parent's bind for
// it names where that key goes.
using Welririx.Core;
using Welririx.UI.Web;
using System;

namespace Welririx.Resources
{
	public class ContactControlApplet : VisualApplet
	{
		private const string m_CONTACT = "Contact";

		/// <summary>Whether the contact is taken as a licensed one (a contractor); its parent tells it.</summary>
		public bool IsLicensed
		{
			get { return GetStateValue<bool>("IsLicensed"); }
			set { SaveStateValue("IsLicensed", value); }
		}

		/// <summary>The key of the contact shown (1 for none); setting it shows that contact.</summary>
		public int PrimaryKey
		{
			get { return Contact.ContactKey > 1 && Contact.ContactKey == GetStateValue<int>("LoadedKey") ? Contact.ContactKey : 1; }
			set { LoadContact(value); }
		}

		private Contact Contact
		{
			get { return CompList.GetById<Contact>(m_CONTACT); }
		}

		public override Result InitView()
		{
			return InitView(true, false);
		}

		/// <summary>Shows the contact that the parent's bind holds. (Its callers always let the contact be changed,
		/// the first flag.)</summary>
		public Result InitView(bool editable, bool required)
		{
			SetRequired(required);
			object key = ParentApplet == null || string.IsNullOrEmpty(Delegate.Bind) ? null : ControlBinding.Resolve(ParentApplet.CompList, Delegate.Bind);
			LoadContact(key is int ? (int)key : 1);
			return SetViewPage("/ContactControl.ascx");
		}

		/// <summary>Shows the contact with this key; none for a key of 1 or less.</summary>
		public Result LoadContact(int key)
		{
			Result res = Result.Success;
			Contact contact = new Contact();
			if (key > 1)
			{
				contact.ContactKey = key;
				res = contact.LoadByKey();
				if (res.IsNoDataFound) contact = new Contact();
			}
			CompList.RemoveByID(m_CONTACT);
			CompList.Add(contact, m_CONTACT);
			SaveStateValue("LoadedKey", contact.ContactKey);
			return res;
		}

		public Result SetRequired(bool required)
		{
			SaveStateValue("Required", required);
			return Result.Success;
		}

		/// <summary>The look-up of the contact number: shows the contact with the number entered.</summary>
		public Result OnFindContact()
		{
			int key = Contact.ContactKey;
			Result res = LoadContact(key);
			if (res.IsNoDataFound) SetValidationMessage("ebContactKey", "There is no contact #" + key + ".");
			return res;
		}

		/// <summary>Takes the contact entered: a number other than the shown contact's picks that contact; the shown
		/// contact is saved with its changes; a name with no number adds a new contact. The answer is Information when
		/// there is a contact, a Warning (with a message) when one is required and there is none.</summary>
		public override Result OnValidate()
		{
			Result res = Result.Success;
			ValidationMessages.Clear();
			Contact contact = Contact;
			Identity identity = (Identity)contact.Identity;
			if (contact.ContactKey > 1 && contact.ContactKey != GetStateValue<int>("LoadedKey"))
			{
				res = OnFindContact();
				if (res.IsNoDataFound) return new Result(-1, ResultSeverity.Warning, "There is no contact #" + contact.ContactKey + ".");
			}
			else if (contact.ContactKey > 1)
			{
				res = identity.Update();
				res += contact.Update();
			}
			else if ((identity.LastName + identity.FirstName + identity.CompanyName).Trim().Length > 0)
			{
				res = contact.Add();
				SaveStateValue("LoadedKey", contact.ContactKey);
			}
			if (!res.IsSuccess) return res;
			if (PrimaryKey <= 1)
			{
				if (!GetStateValue<bool>("Required")) return Result.Success;
				SetValidationMessage("ebLastName", "A contact is required.");
				return new Result(-1, ResultSeverity.Warning, "A contact is required.");
			}
			return new Result(0, ResultSeverity.Information, "");
		}
	}
}
