/*
 * Customer catalogue and ordering page. Page_Load sends anyone without a UserObject in session to
 * login and fills the address and customer code once. On every request, postbacks included, it
 * rebuilds tblBookList with one row per book, each holding a checkbox named chk1, chk2 and so on.
 * The order button reads the checked rows, totals their prices, saves a new order through
 * PurchaseOrderBLL and moves to QueryPO. The order and cancel handlers need the rows that
 * Page_Load rebuilt with identical IDs.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using BookExpressDelivery.BusinessLayer;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.BED.Web
{
	/// <summary>
	/// BED_BookShow 的摘要说明。
	/// </summary>
	public class BookShow : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnPO;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtCustomerCode;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnExit;
		protected System.Web.UI.WebControls.Table tblBookList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the request by default, so the casts of the session object
			// below are not reached when no one is logged in.
			if(Session["UserObject"] == null)
				Response.Redirect("./Login.aspx");
			if(!Page.IsPostBack)
			{
				this.txtCustomerCode.Text = ((CustomerInfo)Session["UserObject"]).CustomerCode;
				this.txtAddress.Text = ((CustomerInfo)Session["UserObject"]).Address;
			}
			// The table is rebuilt on postbacks too, because dynamic controls aren't kept between
			// requests; recreating the checkboxes with the same IDs lets their posted state be
			// restored before the click handlers run.
			BookBLL bllBook = new BookBLL();
			ArrayList objBookList = bllBook.GetAllBooks();
			for(int i=0;i<objBookList.Count;i++)
			{
				BookInfo TheBook = (BookInfo)objBookList[i];
				TableRow row = new TableRow();
				TableCell cell = new TableCell();
				cell.Text = TheBook.BookCode;
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = TheBook.Title;
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = TheBook.Author;
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = TheBook.PublishDate;
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = TheBook.PublishHouse;
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = TheBook.Price.ToString();
				row.Cells.Add(cell);
				cell = new TableCell();
				CheckBox chk = new CheckBox();
				chk.Checked = false;
				chk.Text = "加入购物车";
				// The handlers pair row i with checkbox chki starting from i = 1, so this lines up
				// only if the table holds exactly one row before the books are added.
				chk.ID = "chk" + (i+1);
				cell.Controls.Add(chk);
				row.Cells.Add(cell);
				cell = new TableCell();
				cell.Text = "<a href=\"BookDetail.aspx?itemid=" + TheBook.BookCode + "\">图书详情</a>";
				row.Cells.Add(cell);
				tblBookList.Rows.Add(row);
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
			this.btnPO.Click += new System.EventHandler(this.btnPO_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnPO_Click(object sender, System.EventArgs e)
		{
			ArrayList BookList = new ArrayList();
			float OriginalSum = 0;
			// Cell 6 holds the checkbox, and cells 0 and 5 hold the code and the price, in the
			// order Page_Load added them. Example: two checked books priced 12.5 and 30 give
			// OriginalSum 42.5 and a two-item list of book codes.
			for(int i=1;i<this.tblBookList.Rows.Count;i++)
			{
				if(((CheckBox)this.tblBookList.Rows[i].Cells[6].FindControl("chk" + i)).Checked == true)
				{
					BookList.Add(tblBookList.Rows[i].Cells[0].Text);
					OriginalSum = OriginalSum + float.Parse(tblBookList.Rows[i].Cells[5].Text);
				}
			}
			if(BookList.Count == 0)
			{
				this.lblMessage.Text = "请选择图书！";
				return;
			}
			NextSheetNumBLL bllNext = new NextSheetNumBLL();
			string strPOCode = bllNext.GetNextSheetNum("PurchaseOrder", "POCode");
			PurchaseOrderInfo TheOrder = new PurchaseOrderInfo();
			TheOrder.POCode = strPOCode;
			TheOrder.OrderedDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);
			TheOrder.OriginalSum = OriginalSum;
			// The new order starts with actual income equal to the original sum and with status
			// UnHandle.
			TheOrder.ActuralIncome = OriginalSum;
			TheOrder.PODetail = BookList;
			TheOrder.POStatus = "UnHandle";
			TheOrder.ShipTo = this.txtAddress.Text;
			TheOrder.CustomerCode = ((CustomerInfo)Session["UserObject"]).CustomerCode;
			PurchaseOrderBLL bllPO = new PurchaseOrderBLL();
			bllPO.SavePurchaseOrder(TheOrder);
			this.lblMessage.Text = "定单成功，转入定单查看界面！";
			Response.Redirect("./QueryPO.aspx");
		}
	
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			for(int i=1;i<this.tblBookList.Rows.Count;i++)
				((CheckBox)this.tblBookList.Rows[i].Cells[6].FindControl("chk" + i)).Checked = false;		
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Session.Clear();
			Response.Redirect("./Login.aspx");
		}
}
}
