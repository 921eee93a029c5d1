/*
 * Admin grid for editing couriers. DgDataSource loads every courier through DeliveryManBLL, and
 * ResetDataSource turns them into a DataTable whose Y/N flags become booleans before it is bound
 * to dgMan. The grid is bound on the first request and again after each edit, cancel or update
 * command. An update reads the row's edit controls, turns the checkboxes back into Y/N and saves
 * the courier through SaveManInfo.
 */
using System;
using System.Collections;
using System.Data;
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
	/// BED_DeliveryManManage 的摘要说明。
	/// </summary>
	public class DeliveryManManage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgMan;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				this.DgDataSource();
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
			this.dgMan.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMan_CancelCommand);
			this.dgMan.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMan_EditCommand);
			this.dgMan.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMan_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DgDataSource()
		{
			DeliveryManBLL bllDM = new DeliveryManBLL();
			ArrayList list = bllDM.GetAllMan();
			
			// With no couriers the grid isn't rebound, so it keeps whatever it showed before.
			if(list.Count>0)
			{
				this.dgMan.DataSource = ResetDataSource(list);
				this.dgMan.DataBind();
			}
		}
		private DataTable ResetDataSource(ArrayList manList)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ManCode", typeof(string));			
			dt.Columns.Add("ManName", typeof(string));			
			dt.Columns.Add("Address", typeof(string));			
			dt.Columns.Add("Telephone", typeof(string));
			dt.Columns.Add("Active", typeof(bool));
			dt.Columns.Add("Status", typeof(bool));
			for(int i=0;i<manList.Count;i++)
			{
				DataRow row = dt.NewRow();
				DeliveryManInfo info = (DeliveryManInfo)manList[i];
				row[0] = info.ManCode;
				row[1] = info.ManName;
				row[2] = info.Address;
				row[3] = info.Telephone;
				// Only an exact "Y" maps to true; "y", "N", null or any other value maps to false.
				row[4] = (info.Active == "Y" ? true : false);
				row[5] = (info.Status == "Y" ? true : false);
				dt.Rows.Add(row);
			}
			return dt;
		}
	
		

		private void dgMan_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting EditItemIndex to -1 leaves edit mode, and the grid must be rebound for the
			// change to show.
			dgMan.EditItemIndex = -1;
			this.DgDataSource();
		}

		private void dgMan_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgMan.EditItemIndex = e.Item.ItemIndex;
			this.DgDataSource();
		}

		private void dgMan_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 is read as plain text, so the code column must be a non-editable bound
			// column. The controls txtName, txtAddress, txtTelephone, chkActive2 and chkEnab2 must
			// exist in the edit template.
			string strManCode = e.Item.Cells[0].Text;
			string strManName = ((TextBox)e.Item.FindControl("txtName")).Text;
			string strAddress = ((TextBox)e.Item.FindControl("txtAddress")).Text;
			string strTelephone = ((TextBox)e.Item.FindControl("txtTelephone")).Text;
			string strActive = "";
			if(((CheckBox)e.Item.FindControl("chkActive2")).Checked == true)
				strActive = "Y";
			else
				strActive = "N";
			string strStatus = "";
			if(((CheckBox)e.Item.FindControl("chkEnab2")).Checked == true)
				strStatus = "Y";
			else
				strStatus = "N";
		
			DeliveryManInfo TheMan = new DeliveryManInfo(strManCode,strManName,strAddress,strTelephone,strActive,strStatus);
			DeliveryManBLL bllMan = new DeliveryManBLL();
			bllMan.SaveManInfo(TheMan);
					  
			dgMan.EditItemIndex = -1;
			this.DgDataSource();
		}
}
}
