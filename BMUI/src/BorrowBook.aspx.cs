/*
 * Student page that shows one book, chosen by the itemid query string, and lets the signed-in user
 * borrow it. The first load fills read-only text boxes from the book. A borrow click reloads the
 * book and runs a series of checks: the user may borrow, the book exists, it is not already
 * borrowed by this user, and copies remain. Only then does it save one fewer copy and a new borrow
 * record.
 */
namespace BMUI
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BMLogic;
	using QUAVINIX;

	/// <summary>
	///		BorrowBook 的摘要说明。
	/// </summary>
	public class BorrowBook : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtAuthor;
		protected System.Web.UI.WebControls.TextBox txtPublishHouse;
		protected System.Web.UI.WebControls.Button btnBorrow;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		/// <summary>
		/// Set only on the first load; a new page object handles each request, so on postbacks this
		/// is null.
		/// </summary>
		protected string itemid;

		protected System.Web.UI.WebControls.Label lblMessage;
		protected BMLogic.Book bk = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			 if(! Page.IsPostBack)
			{
				//取出书籍的Id
				this.itemid = Request.QueryString["itemid"];
				bk = new BMLogic.Book();
				System.Collections.ArrayList bks = bk.GetById(itemid);
				// Only the first match is used; a null list leaves bk null and the boxes empty.
				this.bk = bks == null ? null : (BMLogic.Book) bks[0];
				if(bk != null)
				{
				this.txtName.Text = bk.Name;
				this.txtAuthor.Text = bk.Author;
				this.txtPublishHouse.Text = this.bk.PublishHouse;
				this.txtQuantity.Text = this.bk.Quantity.ToString();
				}
			}
			// Cleared on every load; the borrow handler runs afterwards and can set its own
			// message.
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
			this.btnBorrow.Click += new System.EventHandler(this.btnBorrow_Click);
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void btnBorrow_Click(object sender, System.EventArgs e)
		{
			//调用用户类的方法，检察该用户是否可以借书,如果该用户有
			//逾期来归还的书籍，则不能借书
			User user = new User();
			// The session UserId set at login identifies the borrower; the same value becomes the
			// record's UserCode.
			user.UserId = (string)Session["UserId"];
			if(false==user.CanBorrowBook(user))
			{
				this.lblMessage.Text="不能借书，您有逾期书籍，请与管理员联系！！！";
				return;
			}
			//重新获得书籍表信息
			bk = new Book();
			// The book is fetched again from the query string because bk from the first load does
			// not survive the postback.
			System.Collections.ArrayList bks = bk.GetById(Request.QueryString["itemid"]);
			this.bk = bks == null ? null : (BMLogic.Book) bks[0];
			if(this.bk == null)
			{
				this.lblMessage.Text = "发生逻辑错误，不存在此图书！！！";
				return;
			}
			//是否已经借阅过此书
			Record recd = new Record();
			recd.UserCode = (string)Session["UserId"];
			recd.BookId = this.bk.BookId;
			
			if(recd.HasBorrowTheBook(recd.BookId, recd.UserCode))
			{
				this.lblMessage.Text="您已经借阅了此书，不能借同一本书多次！！！";
				return;
			}

			//检查数量数据是否合法
			int bookQuantity = this.bk.Quantity;
			// With zero copies left the borrow stops here. For example, a quantity of 1 becomes 0
			// and the borrow succeeds.
			if(bookQuantity < 1) 
			{
				this.lblMessage.Text="此图书已全部借出！！！";
				return;
			}
			//更新书籍表数据
			this.bk.Quantity = bookQuantity - 1;
			//更新领阅记录表
			if(bk != null) 
			{
				// The book is saved before the new record is created, and the box shows the new
				// count.
				bk.SaveBook(bk);
				recd.NewRecord(recd);
				this.txtQuantity.Text=bk.Quantity.ToString();
				this.lblMessage.Text="借阅成功！";
			}
			else this.lblMessage.Text = "发生逻辑错误，不存在此图书！！！";
		}

        
		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./QueryBook.aspx");
		}
		
	}
}
