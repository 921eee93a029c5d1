/*
 * Lists users in an editable grid where an admin can change a user's name and admin flag. BindDg
 * loads the users, derives a Boolean column from the "Y" flag for the grid's check box, and binds.
 * Edit, cancel and update set the edit row and call BindDg again.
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

	public class UserAdmin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgUsers;
		protected System.Web.UI.WebControls.Label lblMessage;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDg();
			}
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
			this.dgUsers.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUsers_CancelCommand);
			this.dgUsers.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUsers_EditCommand);
			this.dgUsers.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUsers_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgUsers_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgUsers.EditItemIndex =-1;
			BindDg();
		}
		private void BindDg()
		{
			DataTable dt = Users.GetAllUser();
			// The new column is appended after the existing ones. The loop writes it by index 4,
			// which matches only when GetAllUser returns four columns.
			dt.Columns.Add("IsAdmin2",typeof(Boolean));
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Column 3 holds the admin flag: "Y" becomes true, and any other value, including
				// "N" or empty, becomes false.
				if(dt.Rows[i][3].ToString() =="Y")
				
					dt.Rows[i][4]=true;
				else
					dt.Rows[i][4]=false;
			}

			this.dgUsers.DataSource =dt;
			this.dgUsers.DataBind();
		}

		private void dgUsers_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgUsers.EditItemIndex =e.Item.ItemIndex;
			BindDg();
		}

		private void dgUsers_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			String userId =e.Item.Cells[0].Text;
			String name = ((TextBox)e.Item.FindControl("txtName")).Text;
			String IsAdmin="";
			// Checked maps to "Y" and unchecked to "N", the values that the login page and the
			// admin menu test.
			if(((CheckBox)e.Item.FindControl("chkAdmin2")).Checked)
				IsAdmin ="Y";
			else
				IsAdmin = "N";

			// The user is loaded again by id, so any fields the grid does not edit keep their
			// stored values when SaveUser writes the object back.
			Users user = Users.GetUserById(userId);
			user.IsAdmin =IsAdmin;
			user.Name =name;
			Users.SaveUser(user);
			dgUsers.EditItemIndex =-1;
			BindDg();
		}
	}
}
