/*
 * Read-only customer detail page that returns to POManage. On the first request it reads a
 * customer code from the itemid query string. When the code is present, it loads that customer
 * through CustomerBLL and copies the profile fields into the text boxes; otherwise the boxes keep
 * their markup values.
 */
using System;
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
	/// CustomerDetail 的摘要说明。
	/// </summary>
	public class CustomerDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtCustomerCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtTelephone;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtContactName;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtNote;
		protected System.Web.UI.WebControls.Button btnReturn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				string strCustomerCode = Request.QueryString["itemid"];
				// A missing itemid gives null and an empty one gives an empty string; both skip
				// the lookup and leave the page unfilled.
				if(strCustomerCode != null && strCustomerCode != "")
				{
					CustomerBLL bllCustomer = new CustomerBLL();
					CustomerInfo TheCustomer = bllCustomer.GetCustomerByCode(strCustomerCode);
					this.txtCustomerCode.Text = TheCustomer.CustomerCode;
					txtCompanyName.Text = TheCustomer.CompanyName;
					txtAddress.Text = TheCustomer.Address;
					txtTelephone.Text = TheCustomer.Phone;
					txtEmail.Text = TheCustomer.Email;
					txtContactName.Text = TheCustomer.ContactName;
					txtUserName.Text = TheCustomer.UserName;
					// The customer's password and admin flag are not copied to the page.
					txtNote.Text = TheCustomer.Notes;
				}
				else
					return;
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
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The return button always goes to the admin order list, whatever page linked here.
		/// </summary>
		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./POManage.aspx");
		}
}
}
