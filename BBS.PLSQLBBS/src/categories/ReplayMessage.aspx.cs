/*
 * Reply form for the message named by the MsgId query string. On first load it prefills the title
 * with RE: and the content with at most the first 100 characters of the original. Posting saves
 * the reply under the thread root and returns to the category list held in session.
 */
namespace BBS.PLSQLBBS.categories {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BBS.Proxy;
    using BBS.Models;
    /// <summary>
    ///		ReplayMessage 的摘要说明。
    /// </summary>
    public class ReplayMessage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnPost;
        protected System.Web.UI.WebControls.TextBox txtMsgContent;
        protected System.Web.UI.WebControls.TextBox txtMsgTitle;
        protected System.Web.UI.WebControls.Label lblUser;

        private void Page_Load(object sender, System.EventArgs e) {
            // Same session check as PostNews: CategoryId and LoginName must both be present, or
            // the request ends with a redirect to login.
            if(Session["CategoryId"]==null||Session["LoginName"]==null) Response.Redirect("../login.aspx");
            if(!Page.IsPostBack) {
                string MsgId=Request.QueryString["MsgId"];
                Message msg=MessageProxy.GetById(MsgId);
                txtMsgTitle.Text="RE:"+msg.Title;
                // Example: a 250-character original is cut to its first 100 characters, while a
                // 40-character one is quoted whole.
                txtMsgContent.Text="\n\n\n\n:"+msg.Content.Substring(0,msg.Content.Length>100?100:msg.Content.Length);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            btnPost.Click+=new EventHandler(btnPost_Click);
            btnReturn.Click+=new EventHandler(btnReturn_Click);
            Load += new EventHandler(Page_Load);
        }
        #endregion

        private void btnPost_Click(object sender, System.EventArgs e) {
            string RootId="";
            Message msg=MessageProxy.GetById(Request.QueryString["MsgId"]);
            // Replies always point at the thread root: a message with an empty RootId is itself a
            // root, so its own id is used, while a reply to a reply inherits that reply's RootId.
            if(msg.RootId=="") RootId=Request.QueryString["MsgId"];
            else RootId=msg.RootId;

            MessageProxy.NewMessage(Session["CategoryId"].ToString(),Session["LoginName"].ToString(),
                    DateTime.Now.ToString(),txtMsgTitle.Text,txtMsgContent.Text,RootId);
            Response.Redirect("./Category.aspx?CategoryId="+((string)Session["CategoryId"]));
        }

        private void btnReturn_Click(object sender, System.EventArgs e) {
            Response.Redirect("./Category.aspx?CategoryId="+((string)Session["CategoryId"]));
        }
    }
}
