/*
 * Displays one message chosen by the MsgId query string, showing author, date, title and content
 * on first load. The reply button passes the same MsgId on to ReplayMessage. The return button
 * goes back to the category list using the CategoryId that category.aspx stored in session.
 */
namespace BBS.PLSQLBBS.categories {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BBS.Models;
    using BBS.Proxy;
    /// <summary>
    ///		categories 的摘要说明。
    /// </summary>
    public class MessageDetail : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Label lblAuthor;
        protected System.Web.UI.WebControls.Label lblPublishDate;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Button btnReplay;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblTitle;

        private void Page_Load(object sender, System.EventArgs e) {
            //Request.QueryString["MsgId"]为文章编号
            string MsgId=Request.QueryString["MsgId"];
            if(!Page.IsPostBack) {
                // Filled only on first load, so button postbacks do not query the message again.
                Message msg=MessageProxy.GetById(MsgId);      //当前文章
                //文章内部数据

                lblAuthor.Text=Server.HtmlEncode(msg.Author);
                // Author and title are HTML-encoded for the labels; the date is shown as stored
                // and the content goes into a textbox.
                lblPublishDate.Text=msg.PublishDate;
                lblTitle.Text=Server.HtmlEncode(msg.Title);
                txtContent.Text=msg.Content;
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
            btnReplay.Click+=new EventHandler(btnReplay_Click);
            btnReturn.Click+=new EventHandler(btnReturn_Click);
            Load += new EventHandler(Page_Load);
        }
        #endregion

        private void btnReplay_Click(object sender, System.EventArgs e) {
            Response.Redirect("./ReplayMessage.aspx?MsgId="+Request.QueryString["MsgId"]);
        }

        private void btnReturn_Click(object sender, System.EventArgs e) {
            // If the session has no CategoryId, the concatenation leaves the query value empty.
            Response.Redirect("./Category.aspx?CategoryId="+Session["CategoryId"]);
        }
    }
}
