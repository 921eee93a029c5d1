/*
 * Admin page that lists forum categories in a paged, editable DataGrid. Each bind rebuilds the
 * grid source from CategoryProxy.GetAllCategory through CreateDatasource. To add a category, the
 * page appends a blank row to that table and puts the grid into edit mode on it. UpdateCommand
 * then decides between saving and adding by whether the row's first cell holds an id.
 */
namespace BBS.PLSQLBBS.Manage {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    using BBS.Models;
    using BBS.Proxy;

    /// <summary>
    ///		CategoryManage 的摘要说明。
    /// </summary>
    public class CategoryManage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.LinkButton lnkAddRow;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.DataGrid dgCategory;

        /// <summary>
        /// Clears the status label on every request so an add result shows only once, and binds the
        /// grid only on first load; later binds happen in the event handlers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            // 在此处放置用户代码以初始化页面
            lblMessage.Text="";
            if(!Page.IsPostBack) {
                dgCategory.DataSource=CreateDatasource();
                dgCategory.DataBind();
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
            this.dgCategory.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCategory_PageIndexChanged);
            this.dgCategory.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_CancelCommand);
            this.dgCategory.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_EditCommand);
            this.dgCategory.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCategory_UpdateCommand);
            lnkAddRow.Click+=new EventHandler(lnkAddRow_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Copies each Category into a three-column string table by column index; UpdateCommand
        /// reads the id back from the grid row's first cell.
        /// </summary>
        private DataTable CreateDatasource() {
            ArrayList al=CategoryProxy.GetAllCategory();
            DataTable dt=new DataTable();
            dt.Columns.Add("CategoryId",typeof(string));
            dt.Columns.Add("Name",typeof(string));
            dt.Columns.Add("Desc",typeof(string));
            DataRow dr;
            foreach(object category in al) {
                dr=dt.NewRow();
                Category cate=(Category)category;
                dr[0]=cate.CategoryId;
                dr[1]=cate.Name;
                dr[2]=cate.Description;
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void dgCategory_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            dgCategory.EditItemIndex=-1;
            // Example: PageSize 10 and 20 stored rows put the added blank row alone on page index
            // 2, and (20-1)/10 = 1 moves back to the last real page; with zero rows, -1/10
            // truncates to 0.
            DataTable dt=CreateDatasource();
            //取消的新行独占最后一页时，回到现有的最后一页
            if(dgCategory.CurrentPageIndex>(dt.Rows.Count-1)/dgCategory.PageSize)
                dgCategory.CurrentPageIndex=(dt.Rows.Count-1)/dgCategory.PageSize;
            dgCategory.DataSource=dt;
            dgCategory.DataBind();
        }

        private void dgCategory_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            dgCategory.EditItemIndex=e.Item.ItemIndex;
            dgCategory.DataSource=CreateDatasource();
            dgCategory.DataBind();
        }

        private void dgCategory_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            string CategoryId=e.Item.Cells[0].Text;
            string Name=((TextBox)e.Item.FindControl("txtName")).Text;
            string Desc=((TextBox)e.Item.FindControl("txtDesc2")).Text;
             
            // An existing row shows its id, while the blank added row has an empty first cell that
            // the grid renders as &nbsp;, so either text means a new category.
            if(!CategoryId.Equals("&nbsp;")&&!CategoryId.Equals("")) {//保存
                Category category=CategoryProxy.GetCategoryById(CategoryId);
                category.Name=Name;
                category.Description=Desc;
                CategoryProxy.SaveCategory(category.CategoryId,category.Name,category.Description);
            } else{                                                   //添加
                // AddCategory must return exactly 1 to count as success; on any other value the
                // grid goes back to the first page.
                if(CategoryProxy.AddCategory(Name,Desc)!=1) {
                    dgCategory.CurrentPageIndex=0;
                    lblMessage.Text="添加新版面失败！";
                } else
                    lblMessage.Text="添加成功！";
            }
            dgCategory.EditItemIndex=-1;
            dgCategory.DataSource=CreateDatasource();
            dgCategory.DataBind();
        }

        private void dgCategory_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // Edit mode is cleared on paging so the edit index does not land on a different row of
            // the new page.
            dgCategory.EditItemIndex=-1;
            dgCategory.CurrentPageIndex=e.NewPageIndex;
            dgCategory.DataSource=CreateDatasource();
            dgCategory.DataBind();
        }

        private void lnkAddRow_Click(object sender, System.EventArgs e) {
            DataTable dt=CreateDatasource();
            DataRow dr=dt.NewRow();
            dr[0]="";
            dr[1]="";
            dr[2]="";

            dt.Rows.Add(dr);
            dgCategory.DataSource=dt;

            // Example: PageSize 10 and 23 stored rows give 24 rows, so (24-1)/10 = 2 selects the
            // third page and (24-1)%10 = 3 puts that page's fourth item, the blank row, into edit
            // mode.
            dgCategory.CurrentPageIndex=(dt.Rows.Count-1)/dgCategory.PageSize;
            dgCategory.EditItemIndex=(dt.Rows.Count-1)%dgCategory.PageSize;
            dgCategory.DataBind();
        }
    }
}
