/*
 * User control with a button-toggled calendar that writes the picked date into a text box.
 * Pressing the button shows the calendar and disables the button. Picking a date fills the box,
 * hides the calendar and enables the button again.
 */
namespace BMUI
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Canlender 的摘要说明。
	/// </summary>
	public class Canlender : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Calendar calDate;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.Button btnConfirm;
	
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
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			this.calDate.SelectionChanged += new System.EventHandler(this.calDate_SelectionChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
		}

		private void calDate_SelectionChanged(object sender, System.EventArgs e)
		{
			DateTime dt = calDate.SelectedDate;
			// ToShortDateString uses the current culture, so the format seen in the box varies
			// with the server or thread culture.
			txtDate.Text = dt.ToShortDateString();
			calDate.Visible = false;
			btnConfirm.Enabled = true;
		}

		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			// While the calendar is hidden, the button opens it and stays disabled until a date is
			// picked.
			if(calDate.Visible == false)
			{
				calDate.Visible = true;
				btnConfirm.Enabled = false;
			}
			else
			{
				// This branch hides the calendar and sets the calendar's Enabled, not the
				// button's.
				calDate.Visible = false;
				calDate.Enabled = true;
			}
		}
	}
}
