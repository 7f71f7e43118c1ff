// Stand-in for the platform's Welririx.UI.Web.Controls.AttachmentsCtl: the files attached to a CDR application
// (Bind names the application, "ComponentID.Property"): it lists them, adds one (a file name and a description)
// and deletes the checked ones, as far as its access ids allow (0 grants, -1 denies). It handles its own buttons.
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Attachments;
using System;

namespace Welririx.UI.Web.Controls
{
	public class AttachmentsCtl : WebControl
	{
		private const int View = 0, Add = 1, Delete = 2;

		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual int ViewAccessId { get { return Access(View); } set { SetAccess(View, value); } }
		public virtual int AddAccessId { get { return Access(Add); } set { SetAccess(Add, value); } }
		public virtual int DeleteAccessId { get { return Access(Delete); } set { SetAccess(Delete, value); } }

		/// <summary>The access ids stay with the applet, for the control's own buttons.</summary>
		private int Access(int which)
		{
			VisualApplet a = ControlSupport.AppletOf(this);
			int[] ids = a == null ? null : a.VContext.ControlValues[ClientID + "$access"] as int[];
			return ids == null ? 0 : ids[which];
		}
		private void SetAccess(int which, int value)
		{
			VisualApplet a = ControlSupport.AppletOf(this);
			if (a == null) return;
			int[] ids = a.VContext.ControlValues[ClientID + "$access"] as int[] ?? new int[3];
			ids[which] = value;
			a.VContext.ControlValues[ClientID + "$access"] = ids;
		}

		private static IApplication ApplicationOf(VisualApplet a, string bind)
		{
			return ControlBinding.Resolve(a.CompList, bind) as IApplication;
		}

		/// <summary>The control's buttons: AddAttachment (the posted file name and description) and DeleteAttachment
		/// (the checked rows).</summary>
		public static Result OnEvent(VisualApplet a, ControlDef control, string handler)
		{
			IApplication application = ApplicationOf(a, control.Bind);
			int[] ids = a.VContext.ControlValues[control.DecoratedName + "$access"] as int[] ?? new int[3];
			if (application == null || application.ApplicationKey <= 1) return Result.NoDataFound;
			Result res = Result.Success;
			if (handler == "AddAttachment" && ids[Add] != -1)
			{
				string file = Convert.ToString(a.VContext.ControlValues[control.DecoratedName + "$file"] ?? "").Trim();
				if (file.Length == 0) return a.SetValidationMessage(control.DecoratedName, "Enter a file name.");
				Attachment attachment = new Attachment();
				attachment.FileName = file;
				attachment.Description = Convert.ToString(a.VContext.ControlValues[control.DecoratedName + "$description"] ?? "");
				res = attachment.InsertRow();
				attachment.AttachmentID = "A" + attachment.AttachmentKey;
				res += attachment.Update();
				ApplicationAttachment link = new ApplicationAttachment();
				link.Application = application;
				link.Attachment = attachment;
				res += link.Add();
				a.VContext.ControlValues.Remove(control.DecoratedName + "$file");
				a.VContext.ControlValues.Remove(control.DecoratedName + "$description");
			}
			else if (handler == "DeleteAttachment" && ids[Delete] != -1)
			{
				foreach (string key in Convert.ToString(a.VContext.ControlValues[control.DecoratedName] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					ApplicationAttachment link = new ApplicationAttachment();
					link.ApplicationAttachmentKey = int.Parse(key);
					if (link.LoadByKey().IsSuccess && link.Application.ApplicationKey == application.ApplicationKey) res += link.DeleteStoredRow();
				}
			}
			a.VContext.ControlValues.Remove(control.DecoratedName);
			return res;
		}

		protected override void Render(HtmlTextWriter w)
		{
			VisualApplet a = ControlSupport.AppletOf(this);
			IApplication application = a == null ? null : ApplicationOf(a, Bind);
			if (!Visible || application == null || ViewAccessId == -1) return;
			string name = ClientID;
			w.Write("<div class=\"attachments\" id=\"" + name + "\"><table border=\"1\"><tr><th></th><th>File</th><th>Description</th></tr>");
			ApplicationAttachmentCollection links = new ApplicationAttachmentCollection();
			links.Owner = application as Welririx.Core.Business.Component;
			foreach (ApplicationAttachment link in links)
			{
				Attachment file = link.Attachment as Attachment;
				w.Write("<tr><td><input type=\"checkbox\" name=\"" + name + "\" value=\"" + link.ApplicationAttachmentKey + "\" /></td><td>"
					+ ControlSupport.Html(file == null ? "" : file.FileName) + "</td><td>" + ControlSupport.Html(file == null ? "" : file.Description) + "</td></tr>");
			}
			w.Write("</table>");
			if (AddAccessId != -1)
			{
				w.Write("<label>File <input type=\"text\" name=\"" + name + "$file\" /></label> <label>Description <input type=\"text\" name=\"" + name + "$description\" /></label> ");
				ControlSupport.SubmitButton(w, "AddAttachment", name, "Add", Enabled);
			}
			if (DeleteAccessId != -1) ControlSupport.SubmitButton(w, "DeleteAttachment", name, "Delete", Enabled);
			ControlSupport.ValidationMessage(w, this);
			w.Write("</div>");
		}
	}
}
