/*
 * Admin page that edits and deletes rows of bookmanage.book through the dgBooks grid. Every
 * handler builds SQL text and runs it through DBServer, then calls dbDataBind to reload the whole
 * table. The grid is bound only on the first request and after a command, so its rows otherwise
 * come from view state between postbacks.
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
	///		Admin_MatainBook 的摘要说明。
	/// </summary>
	public class Admin_MatainBook : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgBooks;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
				dbDataBind();
			// Load runs before the postback event handlers, so clearing here erases the previous
			// message while still letting a handler set a new one for this response.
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
			this.dgBooks.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBooks_CancelCommand);
			this.dgBooks.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBooks_EditCommand);
			this.dgBooks.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBooks_UpdateCommand);
            this.dgBooks.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBooks_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgBooks_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// These text boxes exist only in the row being edited, so this handler works only when
			// the grid is in edit mode for e.Item.
			string txtName = ((TextBox)e.Item.FindControl("txtName")).Text.Trim();
			string txtAuthor = ((TextBox)e.Item.FindControl("txtAuthor")).Text.Trim();
			string txtPublishHouse = ((TextBox)e.Item.FindControl("txtPublishHouse")).Text.Trim();
			// Convert.ToInt32 throws on non-numeric text, such as "ten".
			int txtQuantity = Convert.ToInt32(((TextBox)e.Item.FindControl("txtQuantity")).Text.Trim());
			// The first cell is read as the book id, so the grid's first column has to show bookid
			// as plain text.
			string modifiedId = e.Item.Cells[0].Text;
			// Single quotes are doubled inside each literal, so O'Neil is stored as O'Neil. The id
			// is compared in upper case on both sides, so "b01" matches "B01".
			string sql = " update bookmanage.book set name='"+txtName.Replace("'", "''")+"',author='"+txtAuthor.Replace("'", "''")+"', publishHouse='"+txtPublishHouse.Replace("'", "''")+"',quantity="+txtQuantity+" where upper(bookid)='"+modifiedId.ToUpper().Replace("'", "''")+"'";
			DBServer ms = new DBServer();
			// A result above zero counts as success; zero rows affected takes the failure branch.
			if ( ms.executeSql(sql,QUAVINIX.SqlCommandType.Text)>0)
			{
				this.lblMessage.Text = "更新成功！！！";
				// Setting -1 leaves edit mode, and the rebind is needed because the grid is not
				// rebound on postbacks by Page_Load.
				this.dgBooks.EditItemIndex = -1;
				this.dbDataBind();
			}
			else this.lblMessage.Text = "更新失败！！！";

		}

		private void dgBooks_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgBooks.EditItemIndex = -1;
			this.dbDataBind();
		}

		private void dgBooks_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid keeps only the index; the rebind is what renders that row with its edit
			// template.
			this.dgBooks.EditItemIndex = e.Item.ItemIndex;
			this.dbDataBind();
		}

		private void dgBooks_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The same first-cell id and upper-case match as the update, so the delete removes
			// every row whose bookid differs only in case.
			string deleteId = e.Item.Cells[0].Text;
			string sql = "delete from bookmanage.book where upper(bookid)='"+deleteId.ToUpper().Replace("'", "''")+"'";
			DBServer ms = new DBServer();
			if ( ms.executeSql(sql, QUAVINIX.SqlCommandType.Text)>0)
			{
				this.lblMessage.Text = "删除成功！！！";
				this.dgBooks.EditItemIndex = -1;
				this.dbDataBind();
			}
			else this.lblMessage.Text = "删除失败！！！";
		}


        /// <summary>
        /// Loads all of bookmanage.book into a DataSet table named "MaintainBooks", then binds the
        /// grid to that table by the same name.
        /// </summary>
        private void dbDataBind()
		{
			string sql = "select * from bookmanage.book ";
			DBServer ms = new DBServer();
			DataSet ds = ms.getDataSet(sql,"MaintainBooks");
			this.dgBooks.DataSource = ds.Tables["MaintainBooks"];
			this.dgBooks.DataBind();
		}
	}
}
