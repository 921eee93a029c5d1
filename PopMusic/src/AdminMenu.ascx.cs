/*
 * Provides the administrator menu as a user control that also restricts access. On every load it
 * sends anyone without an admin user in session back to the login page. Its link buttons either
 * redirect to the song, user and category admin pages or end the session.
 */
namespace PopMusic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class AdminMenu : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton lnkSongAdmin;
		protected System.Web.UI.WebControls.LinkButton lnkUserManage;
		protected System.Web.UI.WebControls.LinkButton lnkCategory;
		protected System.Web.UI.WebControls.LinkButton lnkLogout;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The login page sets Session "UserObject". IsAdmin must be exactly "Y", so "N", "y"
			// or a missing user all lead to the redirect.
			if(Session["UserObject"]==null || ((MusicClass.Users)Session["UserObject"]).IsAdmin !="Y")
			{
				Response.Redirect("./index.aspx");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lnkSongAdmin.Click += new System.EventHandler(this.lnkSongAdmin_Click);
			this.lnkUserManage.Click += new System.EventHandler(this.lnkUserManage_Click);
			this.lnkCategory.Click += new System.EventHandler(this.lnkCategory_Click);
			this.lnkLogout.Click += new System.EventHandler(this.lnkLogout_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkLogout_Click(object sender, System.EventArgs e)
		{
			// Clearing the session removes UserObject, so the admin check above fails on every
			// later request.
			Session.Clear();
			Response.Redirect("./index.aspx");
		}

		private void lnkSongAdmin_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./SongsAdmin.aspx");
		}

		private void lnkUserManage_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./UserAdmin.aspx");
		}

		private void lnkCategory_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./CategoryAdmin.aspx");
		}
	}
}
