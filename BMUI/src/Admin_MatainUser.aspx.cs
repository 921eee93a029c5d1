/*
 * Admin page that finds a user's open borrows by login name and closes one when a grid row command
 * fires. The query button lists unfinished borrow rows with an overdue fee. A row command looks up
 * the book, the user and the borrow record, then saves the book with one more copy and the record
 * as finished.
 */
namespace BMUI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BMLogic;
	using QUAVINIX;

	/// <summary>
	///		Admin_MatainUser 的摘要说明。
	/// </summary>
	public class Admin_MatainUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.DataGrid dgReturnBook;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtUserName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			if(!Page.IsPostBack)
				this.txtUserName.Text = "";
			// This runs before the button and grid handlers on every postback, so any message they
			// set is the one displayed.
			this.lblMessage.Text = "";
			
			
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
			this.dgReturnBook.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgReturnBook_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void btnReturnBook_Click(object sender, System.EventArgs e)
		{
			
		}
		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			string userName = this.txtUserName.Text.Trim();
			// The fee is 0.1 per whole day past the planned return date. For example, due three
			// days ago gives (3)*0.1 = 0.3, while due today or later gives 0. Only rows with
			// finished='N' are listed.
			string sql = @"select bk.name as bookName,
						users.loginName as loginName,
						trunc(br.borrowdate) as borrowDate,
						trunc(br.planreturndate) as planReturndate, 
						case
										when trunc(sysdate)-trunc(br.planreturndate)>=0 then 
					(trunc(sysdate)-trunc(br.planreturndate))*0.1
				 else 0
								 end as fees
							 from book bk,users,borrow br
			 where bk.bookid = br.bookid and users.userid = br.usercode
				and br.finished='N' and upper(users.loginname)='"+userName.ToUpper().Replace("'", "''")+"'";
			DBServer ms = new DBServer();
			DataSet ds = ms.getDataSet(sql,"BorrowBook");
			// 根据查询结果生成DataGrid
			this.dgReturnBook.DataSource = ds.Tables["BorrowBook"];
			this.dgReturnBook.DataBind();


		}

		private void dgReturnBook_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			//获得此书籍对象
			Book bk = new Book();
			// Cell 0 holds the bookName column, because it is the first column the query selects.
			bk.Name = e.Item.Cells[0].Text.Trim();
			if(bk.GetByName(bk.Name) != null)
				bk = (Book)bk.GetByName(bk.Name)[0];
			else 
			{
				this.lblMessage.Text = "此图书不存在！！！";
				return;
			}
			// The increment stays in memory and is saved only once the user and the borrow record
			// are both found.
			bk.Quantity += 1;

			//获得用户名
			User user = new User();
			user = user.GetUserByName(this.txtUserName.Text.Trim());
			if(user == null) this.lblMessage.Text = "此用户不存在！！！";
			else
			{
				Record recd = new Record();
				// Looks up the borrow record by the book id and the user id together.
				recd = recd.GetByPK(bk.BookId,user.UserId);

				if(recd == null) this.lblMessage.Text = "用户并没有借此书！！！";
				else
				{
					// The admin's id from the session is stored as the auditor of the return.
					recd.Auditor = (string)Session["UserId"];
					recd.AuditPass = "Y";
					recd.Finished = "Y";	//表示还完书籍
					// The return date is set to the text "sysdate", not a DateTime.
					recd.ActReturnDate = "sysdate";
					// The book is saved before the record, so if the record save fails the stock
					// is still incremented.
					bk.SaveBook(bk);
					recd.SaveRecord(recd);
					this.lblMessage.Text = "还书成功！！！";
				}
			}
			
		}


		
	}
}
