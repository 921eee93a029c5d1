/*
 * Lets the owner of an event, picked by the itemid query value, set new plan times and notes and
 * return the event to its not-started state. Page_Load redirects to login unless the session user
 * is the event's EventExer, then prefills name, content, notes and planned begin time.
 * lbkRedefine_Click validates the new times, reloads the event, overwrites its fields and saves it
 * through SaveEvent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PAWeb.Implement
{
	/// <summary>
	/// Redefine 的摘要说明。
	/// </summary>
	public class Redefine : System.Web.UI.Page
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
        protected System.Web.UI.WebControls.Label lblName;
        private string eventId;
        protected System.Web.UI.WebControls.LinkButton lbkRedefine;
        protected System.Web.UI.WebControls.Label lblMessage;
		private PAObject.Events ev;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 未登录,或事件不属于当前用户时转到登录页
			PAObject.Users user=(PAObject.Users)Session["User"];
			PAObject.Events owned=user==null?null:new PAObject.Events().getEventById(this.Request.QueryString["itemid"]);
			if(owned==null||owned.EventExer!=user.UserId)
			{
				this.Response.Redirect("../login.aspx");
				return;
			}
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				// Only the planned begin time among the time boxes is prefilled here, so the
				// finish times are not prefilled in this method.
				this.eventId = this.Request.QueryString["itemid"];
                this.ev = new PAObject.Events();
                this.ev = ev.getEventById(eventId);
					 this.txtPlanBeginTime.Text=this.ev.PlanBeginTime;
					 this.txtEventName.Text=this.ev.EventName;
					 this.txtEventContent.Text=this.ev.EventContent;
					 this.txtEventMem.Text=this.ev.EventDesc;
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
			this.lbkRedefine.Click += new System.EventHandler(this.lbkRedefine_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lbkRedefine_Click(object sender, System.EventArgs e)
		{
			string strEventMem=this.txtEventMem.Text;
			string strPlanBeginTime=this.txtPlanBeginTime.Text;
			string strPlanFinishTime=this.txtPlanFinishTime.Text;
			string strFinalFinishTime=this.txtFinalFinishTime.Text;

			try
				{
					System.DateTime beginTime=System.Convert.ToDateTime(strPlanBeginTime);
					System.DateTime planFinishTime=System.Convert.ToDateTime(strPlanFinishTime);
					System.DateTime finalFinishTime=System.Convert.ToDateTime(strFinalFinishTime);
					System.DateTime current=System.DateTime.Now;
					// The begin time may already be past; only the planned finish must be after
					// now. For example, begin yesterday, planned finish tomorrow and final finish
					// tomorrow passes the check.
					if(current<planFinishTime&&beginTime<planFinishTime&&planFinishTime<=finalFinishTime)
					{
						eventId = this.Request.QueryString["itemid"];
						this.ev = new PAObject.Events();
						this.ev=ev.getEventById(eventId);
						ev.EventId=eventId;
						ev.PlanBeginTime=strPlanBeginTime;
						ev.PlanFinishTime=strPlanFinishTime;
						ev.FinalFinishTime=strFinalFinishTime;
						ev.EventDesc=strEventMem;
						// Clearing both actual times and setting all three flags to "N" returns
						// the event to its waiting state, whatever its status was before.
						ev.ActBeginTime="";
						ev.ActFinishTime="";
						ev.IsExpired="N";
						ev.IsFinished="N";
						ev.IsDeleted="N";
						// The raw text from the boxes, not the parsed DateTime values, is what
						// gets passed to SaveEvent; a return value of 1 counts as success.
						if(ev.SaveEvent(ev)==1)
						{
							this.lblMessage.Visible=true;
							this.lblMessage.Text="重定义成功!";
						}
						else
						{
							this.lblMessage.Visible=true;
							this.lblMessage.Text="重定义失败,稍后再试!";
						}
					}
					else
					{
						this.Response.Write("请确认填写的各个时间符合逻辑!");
						return;
					}
				}
			catch(Exception ex)
			{
				// Unparseable time text ends up here, and the exception message is written into
				// the response.
				this.Response.Write(ex.Message);
			}
		}
	}
}
