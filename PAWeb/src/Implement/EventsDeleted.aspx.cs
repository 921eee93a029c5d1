/*
 * Lists the signed-in user's deleted events in a grid. Page_Load redirects visitors without a
 * "User" session entry to login one folder up. It then fetches the user's EventsDeleted rows and
 * binds the "events" table on the first request only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PAWeb.Implement
{
	/// <summary>
	/// EventsDeleted 的摘要说明。
	/// </summary>
	public class EventsDeleted : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgEventsList;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 未登录或会话已过期时转到登录页
			if(Session["User"]==null)
			{
				this.Response.Redirect("../login.aspx");
				return;
			}
			string userId = ((PAObject.Users)Session["User"]).UserId;
			PAObject.Events events = new PAObject.Events();
			// The fetch happens on postbacks too; a null DataSet leaves the grid unbound.
			DataSet ds = events.getEventByUser(userId, PAObject.EventType.EventsDeleted, true);
			if(!this.IsPostBack)
			{
				if(ds!=null)
				{
					this.dgEventsList.DataSource = ds.Tables["events"];
					this.dgEventsList.DataBind();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
