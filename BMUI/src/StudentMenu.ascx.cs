/*
 * Student navigation control: its link buttons redirect to the book query page, the personal
 * borrow page, or log out to login.aspx.
 */
namespace BMUI
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		StudentMenu 的摘要说明。
	/// </summary>
	public class StudentMenu : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton lnkStatus;
		protected System.Web.UI.WebControls.LinkButton lnkQueryBook;
		protected System.Web.UI.WebControls.LinkButton lnkQueryPersonal;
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
			this.lnkQueryBook.Click += new System.EventHandler(this.lnkQueryBook_Click);
			this.lnkQueryPersonal.Click += new System.EventHandler(this.lnkQueryPersonal_Click);
			this.lnkStatus.Click += new System.EventHandler(this.lnkStatus_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lnkBorrow_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./BorrowBook.aspx");
		}

		/// <summary>
		/// Clearing the session removes UserId and IsAdmin before going back to login, so pages
		/// that read them see null afterwards.
		/// </summary>
		private void lnkStatus_Click(object sender, System.EventArgs e)
		{
			Session.Clear();
			// Response.Redirect ends the current response here.
			Response.Redirect("./login.aspx");
		}

		private void lnkQueryBook_Click(object sender, System.EventArgs e)
		{
			// Relative URLs resolve against the requesting page's path, not this control's file.
			Response.Redirect("./QueryBook.aspx");
		}

		private void lnkQueryPersonal_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./PersonalBorrow.aspx");
		}
	}
}
