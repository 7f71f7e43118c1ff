// Stand-in for the platform's read-only contact panel (Welririx.Resources.ContactReadOnlyApplet): a child applet
// shown in a container, showing a contact's name, phone, e-mail and address: the contact its container binds
// ("ComponentID.Property...ContactKey" of the parent), or the one LoadPrimaryKey names.
using Welririx.Core;
using Welririx.UI.Web;
using System;

namespace Welririx.Resources
{
	public class ContactReadOnlyApplet : VisualApplet
	{
		private const string ContactID = "Contact";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.Resources.Contact", ContactID);
			return res;
		}

		public override Result InitView()
		{
			return SetViewPage(PagePath + "/ContactReadOnly.ascx");
		}

		/// <summary>Shows the contact the container binds.</summary>
		protected override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			object key = ParentApplet == null || string.IsNullOrEmpty(Delegate.Bind) ? null : ControlBinding.Resolve(ParentApplet.CompList, Delegate.Bind);
			if (key is int)
			{
				res += LoadPrimaryKey((int)key);
			}
			return res;
		}

		/// <summary>Shows another contact.</summary>
		public Result LoadPrimaryKey(int key)
		{
			Contact contact = (Contact)CompList.GetByID(ContactID);
			contact.Clear();
			contact.ContactKey = key;
			return key > 1 ? contact.LoadByKey() : Result.NoDataFound;
		}
	}
}
