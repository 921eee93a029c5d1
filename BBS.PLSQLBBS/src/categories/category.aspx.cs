/*
 * Lists the messages of the category named by the categoryid query string, along with message and
 * online user counts. It stores that id in session so the post, reply and detail pages can return
 * to it. The grid is rebound from MessageProxy on every request, postbacks included. Its logout
 * clears the user's LoginIn flag before dropping LoginName.
 */
namespace BBS.PLSQLBBS.categories {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using BBS.Models;
    using BBS.Proxy;
    /// <summary>
    ///		category 的摘要说明。
    /// </summary>
    public class category : System.Web.UI.Page, System.IDisposable {
        protected System.Web.UI.WebControls.Label lblMsgsNum;
        protected System.Web.UI.WebControls.ImageButton imgBtPostnew1;
        protected System.Web.UI.WebControls.DataGrid dgMessagesByCategory;
        protected System.Web.UI.WebControls.Label lblAllOnlineUserNum;
        protected System.Web.UI.WebControls.ImageButton imgReturn;
        protected System.Web.UI.WebControls.Label lblOnlineNum;
        protected System.Web.UI.WebControls.LinkButton lnkExist;

        private void Page_Load(object sender, System.EventArgs e) {
            String CategoryId=Request.QueryString["categoryid"];
            
            if(!Page.IsPostBack) {
                lblAllOnlineUserNum.Text=UserProxy.GetOnlineUserNum()+"人";
            }
            // The message count and list load on every request, while the online user total is set
            // only on first load.
            lblMsgsNum.Text=CategoryProxy.GetMsgsNum(CategoryId)+"篇";

            Category category=CategoryProxy.GetCategoryById(CategoryId);
            // The DataSet's table is looked up by category.Name, so it must be named after the
            // category.
            dgMessagesByCategory.DataSource=MessageProxy.GetByCategoryId(category.CategoryId,category.Name).Tables[category.Name].DefaultView;
            dgMessagesByCategory.DataBind();

            // Writing the id on every request keeps session in step with the category last viewed.
            if(Session["CategoryId"]==null) Session.Add("CategoryId",CategoryId);
            else Session["CategoryId"]=CategoryId;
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
            lnkExist.Click+=new EventHandler(lnkExist_Click);
            imgBtPostnew1.Click+=new ImageClickEventHandler(imgBtPostnew1_Click);
            imgReturn.Click+=new ImageClickEventHandler(imgbtReturn_Click);
            dgMessagesByCategory.PageIndexChanged+=new DataGridPageChangedEventHandler(dgMessagesByCategory_PageIndexChanged);
            Load += new EventHandler(Page_Load);
        }

        public category() {
        }
        #endregion

        private void imgBtPostnew1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            if(((string)Session["LoginName"])==null) {
                Response.Redirect("../login.aspx");
            } else {
                // A logged-in user with no stored category stays on this page.
                if(((string)Session["CategoryId"])==null) return;
                Response.Redirect("./PostNews.aspx?CategoryId="+((string)Session["CategoryId"]));
            }
        }

        private void imgbtReturn_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            Response.Redirect("../index.aspx");
        }

        private void dgMessagesByCategory_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // DataSource is not set here because Page_Load has already bound the grid earlier in
            // this postback.
            dgMessagesByCategory.CurrentPageIndex=e.NewPageIndex;
            dgMessagesByCategory.DataBind();
        }

        //退出
        private void lnkExist_Click(object sender, System.EventArgs e) {
            if(Session["LoginName"]!=null) {
                BBS.Models.Users user=UserProxy.GetUserByName((string)Session["LoginName"]);
                // LoginIn is set back to N, the reverse of a successful login, before the session
                // entry is dropped.
                user.LoginIn="N";
                UserProxy.UpdateUser(user.UserId,user.Password,user.IsAdmin,user.Void,user.LoginIn);
                Session.Remove("LoginName");
            }
            Response.Redirect("../login.aspx");
        }
    }

    public class Counter {
        public static int CategoryOnlineNum=0;
        public Counter(){
            
        }
    }
}
