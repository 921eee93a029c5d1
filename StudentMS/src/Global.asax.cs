/*
 * Hooks the ASP.NET application and session lifecycle events, but every handler body is empty, so
 * the constructor's call to InitializeComponent is the only work the class does.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;


namespace StudentMS
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{

	#region Designer Managed Code
		
	private System.ComponentModel.IContainer components = null;

	public Global()
	{
		InitializeComponent();
	}		

	#endregion

		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		/// <summary>
		/// Creates the container held in components; nothing is added to it here.
		/// </summary>
		private void InitializeComponent()
		{    
			components = new System.ComponentModel.Container();
		}

	}

}
