// Stand-in for the platform's Welririx.UI.Web.EventDelegate (delegate): called members only.
using Welririx.Core;
using System;

namespace Welririx.UI.Web
{
	public delegate Result EventDelegate(params object[] args);
}
