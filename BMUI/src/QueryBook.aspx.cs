/*
 * Student search page: the query button builds one LIKE filter over bookmanage.book and binds the
 * matching rows to dgBooks.
 */
namespace BMUI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using QUAVINIX;

	/// <summary>
	///		QueryBook 的摘要说明。
	/// </summary>
	public class QueryBook : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtBookName;
		protected System.Web.UI.WebControls.TextBox txtBookAuthor;
		protected System.Web.UI.WebControls.TextBox txtBookPublishHouse;
		protected System.Web.UI.WebControls.DataGrid dgBooks;
		protected System.Web.UI.WebControls.Button btnQuery;
	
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
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Only one field filters, taken in the order name, author, publisher. For example, name
		/// "C" with author "X" searches only name like '%C%'. All three empty returns every book,
		/// since "1 = 1" leaves the where clause true.
		/// </summary>
		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			// 取得输入框中的值
			string bookName = this.txtBookName.Text;
			string bookAthor = this.txtBookAuthor.Text;
			string bookPublishHouse = this.txtBookPublishHouse.Text;
			//生成对应的SQL字符串,默认从数据库中读出所有书籍信息
			string sql = "select * from bookmanage.book where 1 = 1 ";
			//如果有书籍名称输入，按名称查询，没有则按作者查询，没有则按出版社查询
			if(bookName != "")
				sql = sql + " and name like '%" + bookName.Replace("'", "''") +"%' ";
			else if(bookAthor != "")
					 sql = sql + " and author like '%" + bookAthor.Replace("'", "''") +"%' ";
				else if(bookPublishHouse != "")
						sql = sql + " and publishHouse like '%" + bookPublishHouse.Replace("'", "''") +"%'";

			// 取得查询结果集
			DBServer ms = new DBServer();
			// "BOOKS" is the table name looked up again when binding.
			DataSet ds = ms.getDataSet(sql,"BOOKS");
			// 根据查询结果生成DataGrid
			this.dgBooks.DataSource = ds.Tables["BOOKS"];
			this.dgBooks.DataBind();
		}
	}
}
