/*
 * Shows the top-ten chart for either the current year or the current month, as chosen by the Year
 * or Month query string. Page load fills the category filter and the heading. The grid is bound
 * only when the user picks a category, and the query string decides whether TopTen returns a
 * yearly or a monthly list.
 */
namespace PopMusic
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MusicClass;

	public class TopSort : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgSort;
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.DropDownList dplCategory;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				dplCategory.DataSource =Category.GetAllCategory();
				dplCategory.DataTextField ="Name";
				dplCategory.DataValueField ="Id";
				dplCategory.DataBind();
				// The blank first entry is selected by default, so picking any real category fires
				// SelectedIndexChanged. Choosing the blank entry again sends "" as categoryId.
				dplCategory.Items.Insert(0,new ListItem("",""));
				dplCategory.SelectedValue ="";
			}

			String year = Request.QueryString["Year"];
			String month = Request.QueryString["Month"];
			if(year !=null)
				lblType.Text ="本年度前10名金曲!";
			// If both parameters are present, the month heading wins because it is set last.
			if(month!=null)
				lblType.Text ="本月前10名金曲!";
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
			this.dplCategory.SelectedIndexChanged += new System.EventHandler(this.dplCategory_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dplCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String categoryId = this.dplCategory.SelectedValue;
			String year = Request.QueryString["Year"];
			String month = Request.QueryString["Month"];
			if(year !=null)
			{
				dgSort.DataSource =MusicClass.TopTen.GetTopByYear(year,categoryId);
				dgSort.DataBind();
			}
			if(month !=null)
			{
				// The month query always uses the current year, so Month=3 means March of this
				// year.
				year =System.DateTime.Now.Year.ToString();
				// When both Year and Month are given, this second bind replaces the yearly result.
				dgSort.DataSource =MusicClass.TopTen.GetTopByMonth(year,month,categoryId);
				dgSort.DataBind();
			}

		}
	}
}
