/*
 * Admin navigation control whose link buttons redirect to the add-book, maintain-book and
 * maintain-user pages, or clear the session and return to login.aspx.
 */
namespace BMUI.ascx
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		AdminMenu 的摘要说明。
	/// </summary>
	public class AdminMenu : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton lnkAddBook;
		protected System.Web.UI.WebControls.LinkButton lnkModidyBook;
		protected System.Web.UI.WebControls.LinkButton lnkModifyUser;
		protected System.Web.UI.WebControls.LinkButton lnkStatus;
		protected System.Web.UI.WebControls.Image Image1;
	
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lnkAddBook.Click += new System.EventHandler(this.lnkAddBook_Click);
			this.lnkModidyBook.Click += new System.EventHandler(this.lnkModidyBook_Click);
			this.lnkModifyUser.Click += new System.EventHandler(this.lnkModifyUser_Click);
			this.lnkStatus.Click += new System.EventHandler(this.lnkStatus_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lnkAddBook_Click(object sender, System.EventArgs e)
		{
			// The redirect URL resolves relative to the page hosting this control, even though the
			// control file sits in the ascx folder.
			Response.Redirect("./Admin_AddBook.aspx");
		}

		

		private void lnkStatus_Click(object sender, System.EventArgs e)
		{
			// Clearing the session drops the admin's UserId and IsAdmin before going back to
			// login.
			Session.Clear();
			Response.Redirect("./login.aspx");
		}

		private void lnkModidyBook_Click(object sender, System.EventArgs e)
		{
			// Written without "./", but it resolves to the same folder as the "./" targets.
			Response.Redirect("Admin_MatainBook.aspx");
		}

		private void lnkModifyUser_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Admin_MatainUser.aspx");
		}
	}
}
