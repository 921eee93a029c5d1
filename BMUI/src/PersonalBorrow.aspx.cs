/*
 * Student page listing the signed-in user's unfinished borrows. On the first load only, it queries
 * borrow joined with book for the session UserId and binds the rows to dgBorrowBooks.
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
	///		PersonalBorrow 的摘要说明。
	/// </summary>
	public class PersonalBorrow : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgBorrowBooks;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !Page.IsPostBack)
			{
				// A missing session value becomes an empty literal in the query.
				string userId = (string)Session["UserId"];
				// The status compares the full sysdate, time included, with the planned date: a
				// book due earlier today already shows as overdue. The usercode match ignores
				// case.
				string sql = @"select bk.bookid,
					  bk.name,
					  bk.publishhouse,
					  bk.author,
					  borrow.planreturndate,
					  borrow.borrowdate,
					  case
						when borrow.planreturndate >= sysdate then '未过期'
						else '已过期'
						end as status
				   from bookmanage.borrow borrow ,bookmanage.book bk
				   where borrow.finished = 'N' and 
						 upper(borrow.usercode) = upper('"+(userId == null ? "" : userId.Replace("'", "''"))+"') and "
						+@" bk.bookid = borrow.bookid";
			// The table name "BookBorrowed" must match the one read back on the next lines.
			DBServer ms = new DBServer();
			DataSet ds = ms.getDataSet(sql,"BookBorrowed");
			// 根据查询结果生成DataGrid
			this.dgBorrowBooks.DataSource = ds.Tables["BookBorrowed"];
			this.dgBorrowBooks.DataBind();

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

			
	}
}
