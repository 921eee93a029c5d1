/*
 * Sign-in page. btnLoginIn_Click copies the typed name and password into fields and asks
 * PAObject.Users for a matching user. When one comes back, it stores that user in session under
 * "User" and redirects to index.aspx with the user id as itemid; a null result writes an error
 * text into the response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PAWeb
{
	/// <summary>
	/// Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblPassword;
        protected System.Web.UI.WebControls.Button btnLoginIn;
        protected System.Web.UI.WebControls.TextBox txtLoginName;
        protected System.Web.UI.WebControls.TextBox txtPassword;
		protected string loginName;
		protected string password;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnLoginIn.Click += new System.EventHandler(this.btnLoginIn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnLoginIn_Click(object sender, System.EventArgs e)
		{
			this.loginName=this.txtLoginName.Text;
			this.password=this.txtPassword.Text;
			PAObject.Users users=new PAObject.Users();
			try
			{
				users=users.getUserByLoginName(loginName,password);
				if(users!=null)
				{
					// The "User" session entry is what the event pages check to decide whether a
					// visitor is signed in and which events belong to them.
					this.Session.Add("User",users);
					this.Response.Redirect("./index.aspx?itemid="+users.UserId);
				}
				else
					this.Response.Write("用户名或密码错误，请确认输入正确！");
			}
			catch(Exception ex)
			{
				this.Response.Write(ex.Message);
			}
		}
	}
}
