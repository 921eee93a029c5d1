/*
 * Backs an administrator form that adds a book: the reset button clears the four inputs, and the
 * add button builds a BMLogic.Book from them and calls AddBook. The result is shown in lblMessage.
 */
namespace BMUI
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BMLogic;

	/// <summary>
	///		Admin_AddBook 的摘要说明。
	/// </summary>
	public class Admin_AddBook : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtAuthor;
		protected System.Web.UI.WebControls.TextBox txtPublishHouse;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqAuthor;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqPublishHouse;
		protected System.Web.UI.WebControls.RangeValidator valQuantity;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnReset;
	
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		 		
			
		/// <summary>
		/// Only the text boxes are blanked; lblMessage keeps whatever the last add reported.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			this.txtName.Text = "";
			this.txtAuthor.Text = "";
			this.txtPublishHouse.Text = "";
			this.txtQuantity.Text = "";
		}
		



		/// <summary>
		/// 添加新书
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			BMLogic.Book bk = new BMLogic.Book();
			bk.Name = this.txtName.Text;
			bk.Author = this.txtAuthor.Text;
			bk.PublishHouse = this.txtPublishHouse.Text;
			// int.Parse throws on empty or non-numeric text (for example "abc" or ""), and nothing
			// here catches it, so the quantity must already be numeric when this handler runs.
			bk.Quantity = int.Parse(this.txtQuantity.Text);
			// A return of -1 means the book already exists; any other value is reported as
			// success.
			int ret = bk.AddBook(bk);
			if(ret == -1) this.lblMessage.Text = "要添加的书籍已经存在！！！";
			else this.lblMessage.Text = "添加成功！！！";
			
		}
	}
}
