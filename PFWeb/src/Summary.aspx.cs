/*
 * Lists the financial records of one chosen month together with that month's total income and
 * outcome. The first request fills the year and month dropdowns and hides the totals. After that,
 * a change in either dropdown calls dgPFRecord_DataBind, which reads both selected values, binds
 * the grid from pf.pf_view and fills each total from its own sum query.
 */
using System;
using System.Collections;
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
	/// Summary 的摘要说明。
	/// </summary>
	public class Summary : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.DropDownList dplMonth;
		protected System.Web.UI.WebControls.DataGrid dgPFRecord;
		protected System.Web.UI.WebControls.TextBox txtMonthIncoming;
		protected System.Web.UI.WebControls.TextBox txtMonthOut;
		protected System.Web.UI.WebControls.DropDownList dplYear;
	

		private void Page_Load(object sender, System.EventArgs e)
		{			
			//初始化年份和月份
			//绑定数据列表的年下拉框
			//绑定数据列表的月下拉框
			if(!this.Page.IsPostBack)
			{
				
				ArrayList year = new ArrayList();
				ArrayList month = new ArrayList();
				int NowYears=DateTime.Now.Year;
				// Years run from 2005 up to and including the current year.
				for(int i=2005;i<=NowYears;i++)
					year.Add(i.ToString());
				// Months are the strings 1 to 12 with no leading zero, and the queries pad them.
				for(int i=1;i<=12;i++)
					month.Add(i.ToString());
				
				dplYear.DataSource  = year;
				dplYear.DataBind ();
			
				this.dplMonth.DataSource  = month;
				this.dplMonth.DataBind ();

				//初始化 总收入和总支出
				txtMonthOut.Visible=false;
				txtMonthIncoming.Visible=false;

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
			this.dplYear.SelectedIndexChanged += new System.EventHandler(this.dplYear_SelectedIndexChanged);
			this.dplMonth.SelectedIndexChanged += new System.EventHandler(this.dplMonth_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		/// <summary>
		/// 年份改变事件，重新绑定记录显示表
		/// </summary>
		private void dplYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			dgPFRecord_DataBind() ;
		}

		/// <summary>
		/// 月份改变事件,重新绑定记录显示表
		/// </summary>
		private void dplMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			
			dgPFRecord_DataBind() ;
		}

		/// <summary>
		/// 取消选择行
		/// </summary>
		private void dgPFRecord_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Clears the selected row, then rebinds so that the grid shows the same month with no
			// row highlighted.
			dgPFRecord.SelectedIndex=-1;
			dgPFRecord_DataBind() ;
		}


		/// <summary>
		/// 绑定
		/// </summary>
		private void dgPFRecord_DataBind()
		{
		
			//初始化内容
			int tempYear = Convert.ToInt32(dplYear.SelectedValue);
			int tempMonth = Convert.ToInt32(dplMonth.SelectedValue);
			
			// lpad adds the zero that to_char produces: for month 3, lpad(3,2,'0') is '03', which
			// matches to_char(recordtime,'mm') for March. Rows are ordered by the income or
			// outcome label computed by the CASE.
			string sqlCommand = "select case(types.inout) when 'IN' then '收入' when 'OUT' then '支出' end as Type,pf_view.* from pf.pf_view,types where pf_view.newTypeCode = types.typecode and to_char(recordtime,'yyyy')="+tempYear+" and to_char(recordtime,'mm')=lpad("+tempMonth+",2,'0')  order by Type";
			this.dgPFRecord.DataSource=DBHelper.getDataSet(sqlCommand);
			this.dgPFRecord.DataBind();

			//初始化 总收入和总支出
			string incomeSQLCommand="select sum(amount) as income from finacialrecords,types where Finacialrecords.type = types.typecode and types.inout='IN' and to_char(recordtime,'yyyy')='"+tempYear+"' and to_char(recordtime,'mm')=lpad("+tempMonth+",2,'0') ";
			// A sum over no matching rows still returns one row holding null, and its ToString
			// gives an empty string, which hides the box below.
			txtMonthIncoming.Text = DBHelper.getDataSet(incomeSQLCommand).Tables[0].Rows[0][0].ToString();

			string outSQLCommand="select sum(amount) as outcome from finacialrecords,types where Finacialrecords.type = types.typecode and types.inout='OUT' and to_char(recordtime,'yyyy')='"+tempYear+"' and to_char(recordtime,'mm')=lpad("+tempMonth+",2,'0') ";
			txtMonthOut.Text = DBHelper.getDataSet(outSQLCommand).Tables[0].Rows[0][0].ToString();

			
			// A total is shown only when the month has amounts of that kind.
			if(txtMonthIncoming.Text !="")
			{	this.txtMonthIncoming.Visible =true;}
			else{this.txtMonthIncoming.Visible = false;}
				
			if(txtMonthOut.Text !="")
			{	this.txtMonthOut.Visible =true;	}
				else{this.txtMonthOut.Visible = false;}
			
		}

	}
}
