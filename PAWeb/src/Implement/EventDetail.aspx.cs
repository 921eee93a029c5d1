/*
 * Shows one event, chosen by the itemid query value, and lets its owner change its status.
 * Page_Load loads the event and redirects to login unless the session user is its EventExer. On
 * the first request it fills the text boxes and offers only the status choices that fit the
 * event's current flags. lnkSave_Click reloads the event, applies the chosen status to its fields,
 * saves it and reloads the page on success.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PAObject;

namespace PAWeb.Implement
{
	/// <summary>
	/// EventDetail 的摘要说明。
	/// </summary>
	public class EventDetail : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label mem;
        protected System.Web.UI.WebControls.TextBox txtFinalFinishTime;
        protected System.Web.UI.WebControls.TextBox txtPlanFinishTime;
        protected System.Web.UI.WebControls.TextBox txtPlanBeginTime;
        protected System.Web.UI.WebControls.TextBox txtEventMem;
        protected System.Web.UI.WebControls.Label lblMem;
        protected System.Web.UI.WebControls.TextBox txtEventContent;
        protected System.Web.UI.WebControls.Label lblEventsContent;
        protected System.Web.UI.WebControls.TextBox txtEventName;
        protected System.Web.UI.WebControls.TextBox txtActBeginTime;
        protected System.Web.UI.WebControls.TextBox txtActFinishTime;
        protected System.Web.UI.WebControls.RadioButtonList rdbEventStatus;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.LinkButton lnkSave;
        protected System.Web.UI.WebControls.Label lblMessage;
        private string eventId;
        private PAObject.Events ev;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 未登录,或事件不属于当前用户时转到登录页
			PAObject.Users user=(PAObject.Users)Session["User"];
			// The event is fetched only when a user is in session; a missing event, or one owned
			// by another user, leads to the same redirect as having no login.
			PAObject.Events owned=user==null?null:new PAObject.Events().getEventById(this.Request.QueryString["itemid"]);
			if(owned==null||owned.EventExer!=user.UserId)
			{
				this.Response.Redirect("../login.aspx");
				return;
			}
			// 在此处放置用户代码以初始化页面
            if(!this.IsPostBack)
			{
                this.eventId = this.Request.QueryString["itemid"];
                this.ev = new PAObject.Events();
                this.ev = ev.getEventById(eventId);
				
					this.txtEventName.Text=this.ev.EventName;
					this.txtEventContent.Text=this.ev.EventContent;
					this.txtEventMem.Text=this.ev.EventDesc;
					this.txtPlanBeginTime.Text=this.ev.PlanBeginTime;
					this.txtPlanFinishTime.Text=this.ev.PlanFinishTime;
					this.txtActBeginTime.Text=this.ev.ActBeginTime;
					this.txtActFinishTime.Text=this.ev.ActFinishTime;
					this.txtFinalFinishTime.Text=this.ev.FinalFinishTime;
					System.Web.UI.WebControls.ListItem[] status=
						{new System.Web.UI.WebControls.ListItem("等待中","0"),
							new System.Web.UI.WebControls.ListItem("执行中","1"),
							new System.Web.UI.WebControls.ListItem("已完成","2"),
							new System.Web.UI.WebControls.ListItem("已过期","3"),
							new System.Web.UI.WebControls.ListItem("删除","4")};
					// The branches are tried in order. Not yet started offers waiting, running or
					// deleted; started but unfinished offers running or finished; finished shows
					// only finished; expired offers expired or deleted; deleted shows only
					// deleted. An event matching none leaves the list as it was.
					if(this.ev.ActBeginTime==""&&this.ev.IsFinished=="N"&&this.ev.IsExpired=="N"&&this.ev.IsDeleted=="N")
					{
						this.rdbEventStatus.Items.Clear();
						this.rdbEventStatus.Items.Add(status[0]);
						this.rdbEventStatus.Items.Add(status[1]);
						this.rdbEventStatus.Items.Add(status[4]);
						this.rdbEventStatus.SelectedIndex=0;
					}
					else if(this.ev.ActBeginTime!=""&&this.ev.IsFinished=="N"&&this.ev.IsExpired=="N"&&this.ev.IsDeleted=="N")
					{
						this.rdbEventStatus.Items.Clear();
						this.rdbEventStatus.Items.Add(status[1]);
						this.rdbEventStatus.Items.Add(status[2]);
						this.rdbEventStatus.SelectedIndex=0;
					}
					else if(this.ev.ActFinishTime!=""&&this.ev.IsExpired=="N"&&this.ev.IsFinished=="Y"&&this.ev.IsDeleted=="N")
					{
						this.rdbEventStatus.Items.Clear();
						this.rdbEventStatus.Items.Add(status[2]);
						this.rdbEventStatus.SelectedIndex=0;
					}
					else if(this.ev.IsExpired=="Y"&&this.ev.IsDeleted=="N"&&this.ev.IsFinished=="N")
					{
						this.rdbEventStatus.Items.Clear();
						this.rdbEventStatus.Items.Add(status[3]);
						this.rdbEventStatus.Items.Add(status[4]);
						this.rdbEventStatus.SelectedIndex=0;
					}
					else if(this.ev.IsDeleted=="Y")
					{
						this.rdbEventStatus.Items.Clear();
						this.rdbEventStatus.Items.Add(status[4]);
						this.rdbEventStatus.SelectedIndex=0;
					}
					// The session key EventInitStatus stores the selected index, which is 0
					// whenever a branch matched.
					this.Session.Add("EventInitStatus",this.rdbEventStatus.SelectedIndex);
					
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
			this.lnkSave.Click += new System.EventHandler(this.lnkSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The fields eventId and ev are set only in the non-postback branch of Page_Load, so this
		/// handler reloads the event from the query string before changing it.
		/// </summary>
		private void lnkSave_Click(object sender, System.EventArgs e)
		{
			this.eventId = this.Request.QueryString["itemid"];
            this.ev = new PAObject.Events();
            this.ev = ev.getEventById(eventId);
			string strEventStatus=this.rdbEventStatus.SelectedValue;
			switch(strEventStatus)
			{
				case "0":
					break;
				case "1":
					// 已开始的事件保留原来的实际开始时间
					if(this.ev.ActBeginTime=="")
						this.ev.ActBeginTime="sysdate";
					break;
				case "2":
					this.ev.ActFinishTime="sysdate";
					this.ev.IsFinished="Y";
					break;
				case "3":
					this.ev.IsExpired="Y";
					break;
				case "4":
					this.ev.IsDeleted="Y";
					break;
				default:
					break;
			}
			// A return value of 1 from saveEventByObject counts as success. The redirect then
			// reloads the page, so the success text set just before it is not rendered.
			if(ev.saveEventByObject(ev)==1)
			{
				this.lblMessage.Text="设置状态成功";
				this.Response.Redirect("./EventDetail.aspx?itemid="+this.eventId);
			}
			else
				this.lblMessage.Text="设置状态失败!";
		}
	}
}
