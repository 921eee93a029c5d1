/*
 * Navigation bar for administrators with three link buttons. Each posts back, and its click
 * handler redirects to another page: two go to the order and courier management pages, and the
 * exit link empties the session and then goes to the login page.
 */
namespace BookExpressDelivery.BED.Web
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;

	/// <summary>
	/// AdminTitle 的摘要说明。
	/// </summary>
	public class AdminTitle : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton lnkManagePO;
		protected System.Web.UI.WebControls.LinkButton lnkManageMan;
		protected System.Web.UI.WebControls.LinkButton lnkExit;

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
			this.lnkManagePO.Click += new System.EventHandler(this.lnkManagePO_Click);
			this.lnkManageMan.Click += new System.EventHandler(this.lnkManageMan_Click);
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		private void lnkManagePO_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./POManage.aspx");
		}

		private void lnkManageMan_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./DeliveryManManage.aspx");
		}

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			// Clearing the session removes the stored UserObject, so a page that checks for it,
			// such as BookShow, sends the browser back to login.
			Session.Clear();
			Response.Redirect("./Login.aspx");
		}
}
}
