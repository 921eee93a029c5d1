using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;

namespace WebControl
{
	// tell ASP.NET how to output the control tags
	[DefaultProperty("Enabled"), ToolboxData("<{0}:PopupGreeting runat=server></{0}:PopupGreeting>")]
	public class PopupGreeting : Control
	{
		// Popup Message control property for giving
		// the client a greeting
		[Category("Appearance"), DefaultValue(""), Bindable(true)]
		public string PopupMessage
		{
			// With nothing stored in ViewState this returns the built-in welcome text, not the
			// empty DefaultValue.
			get
			{
				// attempt to load state from ViewState
				object o = ViewState["PopupMessage"];

				// if non-null, return it
				if (o != null)
					return ViewState["PopupMessage"].ToString();
				else
					return "Welcome to my Web site!";
			}
			set
			{
				// store an updated value in ViewState
				ViewState["PopupMessage"] = value;
			}
		}
		
		// Popup message Enable/Disable
		[Category("Appearance"), DefaultValue(""), Bindable(true)]
		public bool Enabled
		{
			// Unset means true, so the popup is on unless turned off.
			get
			{
				// attempt to load state from ViewState
				object o = ViewState["Enabled"];

				// if non-null, return it
				if (o != null)
					return (bool)ViewState["Enabled"];
				else
					return true;
			}
			set
			{
				// store an updated value in ViewState
				ViewState["Enabled"] = value;
			}
		}

		// custom onClick event
		[Category("Behavior"), DefaultValue(""), Bindable(true)]
		public string onClick
		{
			get
			{
				// attempt to load state from ViewState
				object o = ViewState["OnClick"];

				// if non-null, return it
				if (o != null)
					return (string)ViewState["OnClick"];
				else
					return "";
			}
			set
			{
				// store an updated value in ViewState
				ViewState["OnClick"] = value;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);

			// register startup script with the page
			string key = "intoPopupMessage:"+this.UniqueID;
			// Shows only on the first GET, never after a postback; the key check keeps a second
			// registration under the same key from replacing the first.
			if (!Page.IsStartupScriptRegistered(key) && Enabled && !Page.IsPostBack) 
			{
				string script = "<script language=\"JavaScript\">\r\n"+
					"\t\t\t\t\t\t\t\t\t\t<!--\r\n"+
					"\t\t\t\t\t\t\t\t\t\talert(\"%%POPUP_MESSAGE%%\");// -->\r\n"+
					"\t\t\t\t\t\t\t\t\t\t</script>";
				// The message is JavaScript-encoded before it goes inside the double-quoted alert
				// argument, so quotes or newlines in it cannot end the string early.
				script = script.Replace("%%POPUP_MESSAGE%%", HttpUtility.JavaScriptStringEncode(PopupMessage));
				Page.RegisterStartupScript(key, script);
			}
		}
	}
}
