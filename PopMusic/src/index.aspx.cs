/*
 * Logs users in by name and password, or lets visitors skip to the current month's chart. On
 * success the Users object is stored in session as "UserObject", which the menus and the voting
 * page check. The user is then sent to song admin or to voting according to the IsAdmin flag.
 */
namespace PopMusic
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MusicClass;

	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btLogin;
		protected System.Web.UI.WebControls.TextBox txtLoginName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button btnNoname;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.lblMessage.Text ="";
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
			this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
			this.btnNoname.Click += new System.EventHandler(this.btnNoname_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnNoname_Click(object sender, System.EventArgs e)
		{
			this.txtLoginName.Text ="";
			this.txtPassword.Text ="";
			// Visitors who skip login land on the monthly chart for the current month number, for
			// example Month=3 in March.
			Response.Redirect("TopSort.aspx?Month="+System.DateTime.Now.Month);
		}

		private void btLogin_Click(object sender, System.EventArgs e)
		{
			String userName = this.txtLoginName.Text;
			String password = this.txtPassword.Text;

			Users u = new Users();
			u =Users.GetUserByName(userName);
			if(u==null)
			{
				this.lblMessage.Text ="用户不存在！";
			}
			else if(u.Password !=this.txtPassword.Text.Trim())
			{
				this.lblMessage.Text ="密码错误！";
			}
			else
			{
				// The session is set before redirecting. With an IsAdmin value other than "Y" or
				// "N", the user stays on this page while logged in.
				Session.Add("UserObject",u);
				if(u.IsAdmin =="Y")
				{
					Response.Redirect("./SongsAdmin.aspx");
				}
				else if(u.IsAdmin =="N")
				{
					Response.Redirect("./VoteSongs.aspx");
				}

			}

		}
	}
}
