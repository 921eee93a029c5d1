/*
 * Login page that checks the typed name and password against the user found through UserProxy. The
 * checks run in order: unknown user, wrong password, then void account. Only a user who passes all
 * three gets LoginName in session and LoginIn set to Y. That user then goes to the admin pages or
 * the home page, depending on IsAdmin.
 */
namespace BBS.PLSQLBBS {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BBS.Models;
    using BBS.Proxy;

    /// <summary>
    ///		login 的摘要说明。
    /// </summary>
    public class login : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Button btnLogin;
        protected System.Web.UI.WebControls.TextBox txtLoginName;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Button btnCancel;

        /// <summary>
        /// The message starts empty on first load; on postback it keeps the previous attempt's text
        /// until a handler sets it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            // 在此处放置用户代码以初始化页面

            if(!Page.IsPostBack)  //只在第一次调用时绑定
                lblMessage.Text="";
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
            this.btnLogin.Click+=new EventHandler(btnLogin_Click);
            this.btnCancel.Click+=new EventHandler(btnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        private void btnCancel_Click(object sender, System.EventArgs e) {
            txtLoginName.Text="";
            txtPassword.Text="";
            Response.Redirect("./index.aspx");
        }

        private void btnLogin_Click(object sender, System.EventArgs e) {
            string LoginName=txtLoginName.Text;
            string Password=txtPassword.Text;

            Users user=UserProxy.GetUserByName(LoginName);
            if(user==null) {   //用户不存在
                lblMessage.Text="用户不存在！";
            }else 
                if(user.Password!=Password) {  //密码错误
                    lblMessage.Text="密码错误";
                } else
                    if(user.Void=="Y") {
                        lblMessage.Text="用户未被激活，请与管理员联系！";
                    } else {
                        Session.Add("LoginName",LoginName);
                        // All other user fields are written back as loaded; only the login state
                        // becomes Y.
                        UserProxy.UpdateUser(user.UserId,user.Password,user.IsAdmin,user.Void,"Y");
                        
                        // Only exactly N counts as an ordinary user; any other IsAdmin value goes
                        // to the admin index.
                        if(user.IsAdmin=="N")       //是一般用户
                            Response.Redirect("./index.aspx");
                        else            //是管理员
                            Response.Redirect("./Manage/AdminIndex.aspx");
                    }

        }
    }
}
