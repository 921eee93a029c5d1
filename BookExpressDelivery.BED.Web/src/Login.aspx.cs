/*
 * Login page that checks a name, password and chosen user type against the customer record from
 * CustomerBLL. On success it stores the customer under the session key UserObject, which other
 * pages read, and sends the user to BookShow or POManage.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BookExpressDelivery.BusinessLayer;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.BED.Web
{
	/// <summary>
	/// Login 的摘要说明。
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtLoginName;
		protected System.Web.UI.WebControls.DropDownList dplUserType;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.txtLoginName.Text = "";
			this.txtPassword.Text = "";
			this.dplUserType.SelectedIndex = 0;
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			CustomerBLL bll = new CustomerBLL();
			CustomerInfo obj = bll.GetCustomerByName(this.txtLoginName.Text);
			// The checks run in order: missing user, then wrong password, then a type that doesn't
			// match IsAdmin. The type comparison ignores case, and the first failure sets the
			// message.
			if(obj == null)
				lblMessage.Text = "用户不存在！";
			else if(obj.Password != this.txtPassword.Text)
				lblMessage.Text = "密码错误！";
			else if(obj.IsAdmin.ToUpper() != this.dplUserType.SelectedValue.ToUpper())
				lblMessage.Text = "用户身份不正确！";
			else
			{
				Session.Add("UserObject", obj);
				// Only an exact "N" goes to the customer page; any other flag that passed the type
				// check goes to POManage.
				if(obj.IsAdmin == "N")
					Response.Redirect("./BookShow.aspx");
				else
					Response.Redirect("./POManage.aspx");
			}
		}
	}
}
