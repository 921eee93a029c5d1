/*
 * Lets the user define a new income or outcome item. lnkAddItem_Click reads the type, name and
 * description, turns back an empty type or name, and otherwise saves them through
 * FinicalItemConfig.saveItemConfig.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OracleClient;

namespace PFWeb
{
	/// <summary>
	/// ItemConfig 的摘要说明。
	/// </summary>
	public class ItemConfig : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.RadioButtonList rdbFinacialType;
		protected System.Web.UI.WebControls.LinkButton lnkAddItem;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Cleared on every request, so the only message shown is one set by this request's
			// click handler, which runs after Load.
			lblMessage.Text ="";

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
			this.rdbFinacialType.SelectedIndexChanged += new System.EventHandler(this.rdbFinacialType_SelectedIndexChanged);
			this.lnkAddItem.Click += new System.EventHandler(this.lnkAddItem_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 添加一条财务记录项目
		/// </summary>
		private void lnkAddItem_Click(object sender, System.EventArgs e)
		{
			string type = this.rdbFinacialType.SelectedValue;
			string itemName = txtName.Text;
			string description = txtDescription.Text;
			if( type=="" || itemName=="")
				lblMessage.Text = "类型和名称不能为空值";
			else
			{
				PFWeb.Classes.FinicalItemConfig item = new PFWeb.Classes.FinicalItemConfig(type,itemName,description);
				// Only a procedure result of 1 is reported as saved, and any other value shows the
				// failure message.
				if(item.saveItemConfig()==1)
					lblMessage.Text="保存成功!";
				else
					lblMessage.Text="保存失败!";
			}
		}

		/// <summary>
		/// Empty, so changing the type does nothing on this page.
		/// </summary>
		private void rdbFinacialType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}


	}
}
