using System;
using System.Web;
using System.Web.UI;   
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient;
using System.Data;

namespace PFWeb
{
	/// <summary>
	/// AddFinicalItem 的摘要说明。
	/// </summary>
	public class AddFinicalItem : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList dplFinicalItems;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.LinkButton lnkAdd;
		protected System.Web.UI.WebControls.LinkButton lnkCancel;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RadioButtonList rdbFinacialType;

		/// <summary>
		/// The inputs start disabled on the first request, and view state keeps them as they were
		/// left: the type radio list's change handler turns them on, a successful add turns them
		/// off again, and a refused add leaves them on so that the user can correct them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A Label keeps its text in view state, so the last message is cleared at the start of
			// each request.
			lblMessage.Text = "";
			if(!this.Page.IsPostBack)
			{
				dplFinicalItems.Enabled = false;
				txtAmount.Enabled=false;
				txtDescription.Enabled=false;		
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
			this.rdbFinacialType.SelectedIndexChanged += new System.EventHandler(this.rdbFinacialType_SelectedIndexChanged);
			this.lnkAdd.Click += new System.EventHandler(this.lnkAdd_Click);
			this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// 添加财务记录
		/// </summary>
		private void lnkAdd_Click(object sender, System.EventArgs e)
		{
			// SelectedValue is "" when nothing is selected, which the check below relies on.
			string rdbSelectedValue = this.rdbFinacialType.SelectedValue;
			string tempType = dplFinicalItems.SelectedValue;
			string tempAmount = txtAmount.Text;			
			string tempDescription = txtDescription.Text;

			//控件非空
			if(rdbSelectedValue == "" || tempType == "")			
			{
				lblMessage.Text = "收支类型和具体项目名称不能为空！";
				return;
			}

			//金额非负检测
			try
			{
				// Only negative amounts are rejected: "0" passes and "-1" does not. Empty or
				// non-numeric text makes decimal.Parse throw, and its message is shown instead.
				if(decimal.Parse(tempAmount)<0)
				{
					lblMessage.Text = "收入/支出金额必须大于0";
					return;
				}
			}
			catch(Exception error)
			{
				lblMessage.Text = error.Message;
				return;
			}
			//实例化并执行插入
			PFWeb.Classes.FinicalRecord FinicalRecord = new PFWeb.Classes.FinicalRecord(tempType,decimal.Parse(tempAmount),tempDescription);				
			int result = FinicalRecord.InsertNewItem();
			// The procedure's output 1 means inserted. Any other value is reported as failure.
			if(result == 1)
			{
				lblMessage.Text = "增加成功!";
				dplFinicalItems.Enabled = false;
				txtAmount.Enabled=false;
				txtDescription.Enabled=false;
			}			
			else
				lblMessage.Text = "操作失败!";

		}

		/// <summary>
		/// Setting SelectedValue to "" needs an item with that value in the list. ListControl
		/// throws otherwise.
		/// </summary>
		private void lnkCancel_Click(object sender, System.EventArgs e)
		{
			rdbFinacialType.SelectedIndex = -1;
			dplFinicalItems.SelectedValue = "";
			txtAmount.Text ="";
			txtDescription.Text = "";
		}

		/// <summary>
		/// Changing the type re-enables the inputs and reloads the categories for IN or OUT.
		/// </summary>
		private void rdbFinacialType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dplFinicalItems.Enabled = true;
			txtAmount.Enabled=true;
			txtDescription.Enabled=true;

			OracleConnection conn = new OracleConnection(DBHelper.conn);
			string sqlCommand;
			// Compared in upper case, so "in" or "Out" also match.
			if(this.rdbFinacialType.SelectedValue.ToUpper()  == "IN")
				sqlCommand = "select * from pf.types where inout='IN'";
			else if(this.rdbFinacialType.SelectedValue.ToUpper()  == "OUT")
				sqlCommand = "select * from pf.types where inout='OUT'";
			else
				sqlCommand = "";

			this.dplFinicalItems.DataSource = DBHelper.getDataSet(sqlCommand);
			this.dplFinicalItems.DataTextField = "Name";
			// The TypeCode value of the chosen item is what lnkAdd_Click saves as the record's
			// type.
			this.dplFinicalItems.DataValueField = "TypeCode";
			this.dplFinicalItems.DataBind();
			this.dplFinicalItems.Items.Insert (0,new ListItem("",""));
			
			this.txtAmount.Text = "";
			this.txtDescription.Text	= "";
			
		}

	}
}
