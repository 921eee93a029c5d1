/*
 * Admin page that lists every user in a paged, editable DataGrid and lets an admin change each
 * user's admin and void flags. CreateDatasource rebuilds the list from UserProxy on every bind and
 * turns the Y/N text flags into bool columns for checkboxes. An update reloads the user by login
 * name and writes the flags back, keeping the stored password and login state.
 */
namespace BBS.PLSQLBBS.Manage {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    using BBS.Proxy;
    using BBS.Models;
    /// <summary>
    ///		UserManage 的摘要说明。
    /// </summary>
    public class UserManage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.DataGrid dgUserManage;

        private void Page_Load(object sender, System.EventArgs e) {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack) {  //只在第一次调用时绑定
                dgUserManage.DataSource=CreateDatasource();
                dgUserManage.DataBind();            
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
            this.dgUserManage.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUserManage_EditCommand);
            this.dgUserManage.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUserManage_UpdateCommand);
            this.dgUserManage.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgUserManage_CancelCommand);
            this.dgUserManage.PageIndexChanged+=new DataGridPageChangedEventHandler(dgUserManage_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        //创建数据源
        private DataView CreateDatasource() {
            System.Collections.ArrayList al=UserProxy.GetAllUser();
            DataTable dt=new DataTable("Users");
            dt.Columns.Add(new DataColumn("UserId",typeof(string)));
            dt.Columns.Add(new DataColumn("LoginName",typeof(string)));
            dt.Columns.Add(new DataColumn("Password",typeof(string)));
            dt.Columns.Add(new DataColumn("IsAdmin",typeof(bool)));
            dt.Columns.Add(new DataColumn("IsVoid",typeof(bool)));
            // The columns are defined before this check, but a null user list returns a null view,
            // so the grid binds no rows.
            if(al==null) return null;
            DataRow dr;
            foreach(object user in al) {
                dr=dt.NewRow();
                Users users=(Users)user;
                dr[0]=users.UserId;
                dr[1]=users.LoginName;
                dr[2]=users.Password;
                // Only exactly Y maps to true; N, empty or any other text shows unchecked.
                dr[3]=users.IsAdmin=="Y"?true:false;
                dr[4]=users.Void=="Y"?true:false;
                dt.Rows.Add(dr);
            }
            return new DataView(dt);
        }

        private void dgUserManage_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            dgUserManage.EditItemIndex=e.Item.ItemIndex;
            dgUserManage.DataSource=CreateDatasource();
            dgUserManage.DataBind();
        }

        private void dgUserManage_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            // Clearing edit mode keeps the edit index from pointing at a different user on the new
            // page.
            dgUserManage.EditItemIndex=-1;  //这句和分页控件有关
            dgUserManage.CurrentPageIndex=e.NewPageIndex;
            dgUserManage.DataSource=CreateDatasource();
            dgUserManage.DataBind();
        }

        private void dgUserManage_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            //保存
            String LoginName=((Label)e.Item.FindControl("lblLoginName2")).Text;

            bool IsAdmin=((System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkIsAdmin2")).Checked;
            bool Void=((System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkVoid2")).Checked;

            // The user is reloaded by the login name shown in the row's label, so password and
            // LoginIn pass through unchanged and only IsAdmin and Void come from the checkboxes.
            Users user=UserProxy.GetUserByName(LoginName);
            user.IsAdmin=IsAdmin?"Y":"N";
            user.Void=Void?"Y":"N";

            // UpdateUser takes the full set of fields, so every value is sent even when only the
            // flags changed.
            UserProxy.UpdateUser(user.UserId,user.Password,user.IsAdmin,user.Void,user.LoginIn);

            dgUserManage.EditItemIndex=-1;
            dgUserManage.DataSource=CreateDatasource();
            dgUserManage.DataBind();
        }

        private void dgUserManage_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            //取消
            dgUserManage.EditItemIndex=-1;
            dgUserManage.DataSource=CreateDatasource();
            dgUserManage.DataBind();
        }
    }
}
