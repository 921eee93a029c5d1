/*
 * Lists categories in an editable grid and saves edits or new entries. Each edit, cancel or update
 * sets the grid's edit row and then rebinds from a fresh category query. Adding a category only
 * appends an unsaved blank row to the bound table and opens it for editing. The record is written
 * when that row's Update is clicked.
 */
namespace PopMusic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MusicClass;

	public class CategoryAdmin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.DataGrid dgCategory;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDG();
			}
			// Load runs before postback event handlers, so clearing the label here lets an update
			// handler's message show for that one request only.
			this.lblMessage.Text ="";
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
			this.dgCategory.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_CancelCommand);
			this.dgCategory.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_EditCommand);
			this.dgCategory.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_UpdateCommand);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDG()
		{
			dgCategory.DataSource = Category.GetAllCategory();
			dgCategory.DataBind();
		}

		private void dgCategory_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 means that no row is in edit mode.
			dgCategory.EditItemIndex =-1;
			BindDG();
		}

		private void dgCategory_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgCategory.EditItemIndex =e.Item.ItemIndex;
			BindDG();
		}

		private void dgCategory_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The id is read as the cell's text; an empty cell, such as in the blank row added by
			// btnAdd, renders as "&nbsp;".
			String id = e.Item.Cells[0].Text;
			String name = ((TextBox)e.Item.FindControl("txtCategoryName")).Text;
			// A return of -1 shows a message that the category already exists; in either case the
			// grid leaves edit mode.
			if(Category.SaveCategoryById(id ,name)==-1)
			{
				this.lblMessage.Text ="操作失败，增加的分类已经存在！";
			}
			dgCategory.EditItemIndex =-1;
			BindDG();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			DataSet ds = Category.GetAllCategory();
			DataRow dr;
			dr =ds.Tables[0].NewRow();
			dr[0]="";
			dr[1]="";
			ds.Tables[0].Rows.Add(dr);
			dgCategory.DataSource =ds.Tables[0];
			// The new row is last, so with 5 existing categories it gets index 5 and opens in edit
			// mode.
			dgCategory.EditItemIndex =ds.Tables[0].Rows.Count-1;
			dgCategory.DataBind();

		}
	}
}
