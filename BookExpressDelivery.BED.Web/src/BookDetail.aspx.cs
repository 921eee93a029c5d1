/*
 * Read-only book detail page, reached from the links in the BookShow list. On the first request it
 * takes the book code from the itemid query string, fetches that book through BookBLL and copies
 * its title, author, publisher, price and notes into text boxes. The return button redirects back
 * to BookShow.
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
	/// BookDetail 的摘要说明。
	/// </summary>
	public class BookDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtAuthor;
		protected System.Web.UI.WebControls.TextBox txtPublishHouse;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		protected System.Web.UI.WebControls.TextBox txtNotes;
		protected System.Web.UI.WebControls.Label lblBookName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The fields are filled only on the first request, because view state keeps the text
			// boxes on a postback and the return click needs no reload of the book.
			if(!Page.IsPostBack)
			{
				string strBookCode = Request.QueryString["itemid"];
				BookBLL bllBook = new BookBLL();
				BookInfo TheBook = bllBook.GetBookByCode(strBookCode);
				this.txtTitle.Text = TheBook.Title;
				this.txtAuthor.Text = TheBook.Author;
				this.txtPublishHouse.Text = TheBook.PublishHouse;
				this.txtPrice.Text = TheBook.Price.ToString();
				this.txtNotes.Text = TheBook.Notes;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./BookShow.aspx");
		}
}
}
