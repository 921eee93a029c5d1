/*
 * Form for creating an event, on a page class that extends index. Page_Load sends visitors without
 * a session user to the login page one folder up. lnkAdd_Click reads the form, parses the three
 * time boxes and checks their order against the current time. It then hands the values to a new
 * PAObject.Events to save and reports the outcome in lblMessage.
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
	/// AddNewEvent 的摘要说明...
	/// </summary>
	public class AddNewEvent : index
	{
        protected System.Web.UI.WebControls.TextBox txtEventName;
        protected System.Web.UI.WebControls.Label lblEventsContent;
        protected System.Web.UI.WebControls.TextBox txtEventContent;
        protected System.Web.UI.WebControls.Label lblMem;
        protected System.Web.UI.WebControls.TextBox txtEventMem;
        protected System.Web.UI.WebControls.TextBox txtPlanBeginTime;
        protected System.Web.UI.WebControls.TextBox txtPlanFinishTime;
        protected System.Web.UI.WebControls.TextBox txtFinalFinishTime;
        protected System.Web.UI.WebControls.LinkButton lnkAdd;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label mem;
        protected System.Web.UI.WebControls.Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			// 未登录或会话已过期时转到登录页
			if(Session["User"]==null)
			{
				this.Response.Redirect("../login.aspx");
				return;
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
			this.lnkAdd.Click += new System.EventHandler(this.lnkAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkAdd_Click(object sender, System.EventArgs e)
		{        
			string name = this.txtEventName.Text;
			string content = this.txtEventContent.Text;
			string mem = this.txtEventMem.Text;
			string userId = ((PAObject.Users)Session["User"]).UserId;
			try
			{
				DateTime beginTime = Convert.ToDateTime(this.txtPlanBeginTime.Text);
				DateTime planFinishTime = Convert.ToDateTime(this.txtPlanFinishTime.Text);
				DateTime finalFinishTime = Convert.ToDateTime(this.txtFinalFinishTime.Text);
				DateTime current=DateTime.Now;
				// Times must run now <= begin < planned finish <= final finish. For example, begin
				// 10:00, planned finish 12:00 and final finish 12:00 passes, while a begin time
				// earlier than now fails.
				if(current<=beginTime&&beginTime<planFinishTime&&planFinishTime<=finalFinishTime)
				{
					// The parsed times go back as strings through DateTime.ToString, so their text
					// follows the current culture; the three trailing "N" flags are passed for
					// every new event.
					PAObject.Events pe = new PAObject.Events(name,content,mem,userId,beginTime.ToString(),
						planFinishTime.ToString(),finalFinishTime.ToString(),"N","N","N");
					// A return value of 1 from saveNewEvent counts as success; any other value
					// shows the failure text.
					if(pe.saveNewEvent()==1)
					{
						this.lblMessage.Visible = true;
						this.lblMessage.Text = "添加成功";
					}
					else
					{
						this.lblMessage.Visible = true;
						this.lblMessage.Text = "添加失败,请确认各项信息!";
					}
				}
				else 
				{
					this.Response.Write("请按时间顺序填写各时间项,确认开始时间大于当前时间！");
					return;
				}
			}
			catch(Exception ex)
			{
				// A time box that Convert.ToDateTime cannot parse lands here, and the exception
				// message is written straight into the response.
				this.Response.Write(ex.Message);
			}
		}
	}
}
