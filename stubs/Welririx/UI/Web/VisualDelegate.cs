// Stand-in for the platform's Welririx.UI.Web.VisualDelegate: how an applet sees a parent or child applet.
namespace Welririx.UI.Web
{
	public class VisualDelegate
	{
		public VisualDelegate(int appletID, string moniker, string bind)
		{
			this.AppletID = appletID;
			this.Moniker = moniker;
			this.Bind = bind;
		}
		public virtual int AppletID { get; private set; }
		/// <summary>The property path that the child's primary key is written to.</summary>
		public virtual string Bind { get; private set; }
		public virtual string Moniker { get; private set; }
		/// <summary>The container of the parent's view that shows the child, if any.</summary>
		public string Container { get; set; }
	}
}
