/*
 * Renders the public menu. On first load it shows a not-logged-in notice when no user is in
 * session. Its links open the yearly or monthly chart for the current date, open the voting page,
 * or log out. The vote link checks the session first, because voting needs a logged-in user.
 */
namespace PopMusic
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class AnonymousMenu : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton lknTopYear;
		protected System.Web.UI.WebControls.LinkButton lknTopMonth;
		protected System.Web.UI.WebControls.LinkButton lnkLogout;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.LinkButton lnkVote;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Session["UserObject"]==null)
				{
					// This is set only on the first request; on postbacks the label shows whatever
					// text view state restores.
					this.lblStatus.Text ="当前状态:未登录  若参加地投票,请先登录!";
				}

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lknTopYear.Click += new System.EventHandler(this.lknTopYear_Click);
			this.lknTopMonth.Click += new System.EventHandler(this.lknTopMonth_Click);
			this.lnkVote.Click += new System.EventHandler(this.lnkVote_Click);
			this.lnkLogout.Click += new System.EventHandler(this.lnkLogout_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkVote_Click(object sender, System.EventArgs e)
		{
			if(Session["UserObject"]==null)
			{
				// Redirect ends the response by default, so the redirect to VoteSongs below runs
				// only when a user is in session.
				Response.Redirect("./index.aspx");
			}
			Response.Redirect("./VoteSongs.aspx");
		}

		private void lknTopYear_Click(object sender, System.EventArgs e)
		{
			// Passes the current year as a number, which TopSort uses to pick the yearly list.
			Response.Redirect("./TopSort.aspx?Year="+System.DateTime.Now.Year);
		}

		private void lnkTopMonth_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./TopSort.aspx?Month="+System.DateTime.Now.Month);

		}

		private void lknTopMonth_Click(object sender, System.EventArgs e)
		{
			// The month is a number from 1 to 12, so March gives Month=3; TopSort pairs it with
			// the current year.
			Response.Redirect("./TopSort.aspx?Month="+System.DateTime.Now.Month);
		}

		private void lnkLogout_Click(object sender, System.EventArgs e)
		{
			Session.Clear();
			Response.Redirect("index.aspx");
		}
	}
}
