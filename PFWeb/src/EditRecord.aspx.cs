/*
 * Shows one financial record, chosen by the itemid query string, for editing, and saves a changed
 * amount and description back to pf.finacialRecords. On the first request Page_Load reads the
 * record through DBHelper.getDataSet and fills the inputs, and view state keeps them on postbacks.
 * lnkSave_Click parses the amount, updates the row keyed by the same query string value and
 * reports the outcome, while lnkCancel_Click goes back to the summary page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OracleClient;


namespace PFWeb
{
	/// <summary>
	/// EditRecord 的摘要说明。
	/// </summary>
	public class EditRecord : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtRecordTime;
		protected System.Web.UI.WebControls.TextBox txtAmount;
		protected System.Web.UI.WebControls.TextBox txtDetail;
		protected System.Web.UI.WebControls.LinkButton lnkSave;
		protected System.Web.UI.WebControls.LinkButton lnkCancel;
		protected System.Web.UI.WebControls.RadioButtonList rdbInOut;
		protected System.Web.UI.WebControls.Label lblMessage;

		/// <summary>
		/// Set only on the first request, because each postback builds a new page object in which
		/// it stays null, so the save handler reads the query string again.
		/// </summary>
		private string recordid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				recordid = Request.QueryString["itemid"];
				//当前编辑条目对应的记录ID
				string strSQL;
				// The CASE turns IN and OUT into the labels that rdbInOut is selected by, so the
				// list's item values must match those labels; only the first returned row is read.
				strSQL = "select pf_view.*,case types.inout when 'IN' then '收入' when 'OUT' then '支出' end as TYPE from pf_view,types where pf_view.newTypeCode = types.typecode and pf_view.recordid=:recordid";
				OracleParameter paramRecordId = new OracleParameter("recordid",OracleType.VarChar);
				paramRecordId.Value = (object)recordid ?? DBNull.Value;
				DataSet dsRecord = DBHelper.getDataSet(strSQL,paramRecordId);
				this.rdbInOut.SelectedValue = dsRecord.Tables[0].Rows[0]["TYPE"].ToString();				
				this.txtName.Text = dsRecord.Tables[0].Rows[0]["Name"].ToString();
				this.txtRecordTime.Text=dsRecord.Tables[0].Rows[0]["RecordTime"].ToString();
				this.txtAmount.Text=dsRecord.Tables[0].Rows[0]["Amount"].ToString();
				this.txtDetail.Text=dsRecord.Tables[0].Rows[0]["Detail"].ToString();
			}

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
			this.lnkSave.Click += new System.EventHandler(this.lnkSave_Click);
			this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkSave_Click(object sender, System.EventArgs e)
		{
			decimal	  tempAmount;
			try
			{
				tempAmount = decimal.Parse(this.txtAmount.Text);
			}
			catch(Exception error)
			{
				lblMessage.Text = error.Message;
				return;
			}
			string  tempDetail = this.txtDetail.Text;

			string strSQL = "update pf.finacialRecords set amount="+tempAmount+", description=:description where recordid = :recordid";
			OracleParameter paramDescription = new OracleParameter("description",OracleType.VarChar);
			paramDescription.Value = (object)tempDetail ?? DBNull.Value;
			OracleParameter paramRecordId = new OracleParameter("recordid",OracleType.VarChar);
			paramRecordId.Value = (object)Request.QueryString["itemid"] ?? DBNull.Value;
			// executeSql returns the affected row count, where 1 means the record was updated and
			// 0 that no record has this ID.
			if(DBHelper.executeSql (strSQL,paramDescription,paramRecordId) == 1)
				lblMessage.Text ="更新成功！";
			else
				lblMessage.Text ="更新错误！";
			
		}

		private void lnkCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./Summary.aspx");
		}
	}
}
