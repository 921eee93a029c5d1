/*
 * Admin navigation control whose link buttons redirect to the user, category and message
 * management pages, all relative to the Manage folder. Its exit link removes the LoginName session
 * entry, the key that login sets and that PostNews, ReplayMessage and category read, and then
 * sends the browser to the login page one level up.
 */
namespace BBS.PLSQLBBS.Manage {
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    ///		AdminMenu1 的摘要说明。
    /// </summary>
    public class AdminMenu1 : System.Web.UI.UserControl {
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.LinkButton lnkUserManage;
        protected System.Web.UI.WebControls.LinkButton lnkCategoryManage;
        protected System.Web.UI.WebControls.LinkButton lnkMessageManage;
        protected System.Web.UI.WebControls.LinkButton lnkExit;

        private void Page_Load(object sender, System.EventArgs e) {
            // 在此处放置用户代码以初始化页面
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
            this.lnkUserManage.Click+=new EventHandler(lnkUserManage_Click);
            this.lnkCategoryManage.Click+=new EventHandler(lnkCategoryManage_Click);
            this.lnkMessageManage.Click+=new EventHandler(lnkMessageManage_Click);
            this.lnkExit.Click+=new EventHandler(lnkExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lnkUserManage_Click(object sender, System.EventArgs e) {
            Response.Redirect("./UserManage.aspx");
        }

        private void lnkCategoryManage_Click(object sender, System.EventArgs e) {
            Response.Redirect("./CategoryManage.aspx");
        }

        private void lnkMessageManage_Click(object sender, System.EventArgs e) {
            Response.Redirect("./MessageManage.aspx");
        }

        /// <summary>
        /// Only the session key is removed here; unlike the logout handlers on index and category,
        /// this handler does not reload the user or write its LoginIn flag.
        /// </summary>
        private void lnkExit_Click(object sender, System.EventArgs e) {
            Session.Remove("LoginName");
            Response.Redirect("../login.aspx");
        }
    }
}
