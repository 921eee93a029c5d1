/*
 * Login page: it looks the user up by login name, compares the typed password with the stored one,
 * and on a match stores UserName, IsAdmin and UserId in the session. It then redirects to
 * Admin.aspx for "Y" or student.aspx for "N". Other pages read these session keys, so this page
 * must run first.
 */
namespace BMUI
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BMLogic;

	/// <summary>
	///		login 的摘要说明。
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.LinkButton lnkReset;
		protected System.Web.UI.WebControls.TextBox txtLoginName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.LinkButton lnkLogin;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Cleared on each load; lnkLogin_Click runs later and can set the "user does not
			// exist" text.
			this.lblMessage.Text = "";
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
			this.lnkLogin.Click += new System.EventHandler(this.lnkLogin_Click);
			this.lnkReset.Click += new System.EventHandler(this.lnkReset_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lnkReset_Click(object sender, System.EventArgs e)
		{
			this.txtLoginName.Text = "";
			this.txtPassword.Text = "";
		}

		private void lnkLogin_Click(object sender, System.EventArgs e)
		{
			string loginName;
			string passWord;

			
			loginName = this.txtLoginName.Text;
			passWord = this.txtPassword.Text;
			// An empty name or password returns without any message.
			if(loginName == "" || passWord == "") return;
			User user = new User();
			// The lookup uses the raw text, untrimmed, so a trailing space makes a different name.
			user = user.GetUserByName(this.txtLoginName.Text);
			if(user == null)
				this.lblMessage.Text = "用户不存在！";
			else if(passWord == user.Password) 
			{
				// UserId is what BorrowBook, PersonalBorrow and the return handler read from the
				// session.
				Session.Add("UserName", user.LoginName);
				Session.Add("IsAdmin", user.IsAdmin);
				Session.Add("UserId", user.UserId);
				// IsAdmin is cast to string; a value other than "Y" or "N" leaves the user on this
				// page with the session already filled.
				if((string)Session["IsAdmin"] == "Y")
					Response.Redirect("./Admin.aspx");
				else
					if((string)Session["IsAdmin"] == "N")
					Response.Redirect("./student.aspx");
			}
			else
				Response.Redirect("./login.aspx");
		}
	}
}
