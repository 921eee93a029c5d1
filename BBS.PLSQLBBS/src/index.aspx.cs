/*
 * Home page that shows the logged-in name, the online and registered user counts, and a table of
 * categories, each linking to categories/category.aspx with its id. The counts are refreshed on
 * every request, but the category rows are added only on first load. Its logout link resets the
 * user's LoginIn flag and removes LoginName from session before going to login.
 */
namespace BBS.PLSQLBBS {
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BBS.Models;
    using BBS.Proxy;

    /// <summary>
    ///		index 的摘要说明。
    /// </summary>
    public class index : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.Label lblOnlineUserNo;
        protected System.Web.UI.WebControls.Label lblRegisteredUser;
        protected System.Web.UI.WebControls.LinkButton lnkLogout;
        protected System.Web.UI.WebControls.Table tbCategory;

        private void Page_Load(object sender, System.EventArgs e) {
            // The session entry is null when nobody is logged in, which leaves the label empty.
            lblUser.Text=(string)Session["LoginName"];
            lblOnlineUserNo.Text=UserProxy.GetOnlineUserNum()+"人";
            lblRegisteredUser.Text=UserProxy.GetAllUserNum()+"人";
            // Rows added to a Table in code are not kept in view state, so after a postback such
            // as the logout click the table comes back without these rows.
            if(!Page.IsPostBack) {
                System.Collections.ArrayList al=CategoryProxy.GetAllCategory();
                foreach(BBS.Models.Category category in al) {
                    TableRow tr=new TableRow();
                    tr.BackColor=Color.FromArgb(244,244,244);
                    TableCell tc=new TableCell();
                    // Name and description are HTML-encoded because cell text is written out as
                    // markup.
                    tc.Text="<a href=\"./categories/category.aspx?categoryid="+category.CategoryId+"\">"+Server.HtmlEncode(category.Name)+"</a>";
                    tr.Cells.Add(tc);
                    tc=new TableCell();
                    tc.Text=Server.HtmlEncode(category.Description);
                    tr.Cells.Add(tc);
                    
                    tbCategory.Rows.Add(tr);
                }
                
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
            this.lnkLogout.Click+=new EventHandler(lnkLogout_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lnkLogout_Click(object sender, System.EventArgs e) {
            if(Session["LoginName"]!=null) {
                BBS.Models.Users user=UserProxy.GetUserByName((string)Session["LoginName"]);
                user.LoginIn="N";
                UserProxy.UpdateUser(user.UserId,user.Password,user.IsAdmin,user.Void,user.LoginIn);
                Session.Remove("LoginName");
            }
            Response.Redirect("./login.aspx");
        }
    }
}
