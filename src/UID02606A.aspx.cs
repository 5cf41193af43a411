/*
 * Hands the page to a UID02606AUI: OnInit creates it, gives it the request context and runs
 * Process, and Render writes only that object's output.
 */
using System;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
	public class UID02606A : Page
	{
		private UID02606AUI _UID02606AUI;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			_UID02606AUI = new UID02606AUI();
			_UID02606AUI.OnInit(Context);
			_UID02606AUI.Process();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			_UID02606AUI.Render(writer);
		}
	}
}
