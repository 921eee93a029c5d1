/*
 * Admin page for marking messages as deleted, one category at a time. A drop-down filled from
 * CategoryProxy picks the category. ReArrangeDataSet reads that category's messages through
 * MessageProxy and adds a bool Deleted column, derived from Void, for the grid's checkbox.
 * Updating a row writes Void back as Y or N and saves the whole message again, and each handler
 * rebinds from storage.
 */
namespace BBS.PLSQLBBS.Manage {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using BBS.Proxy;
    using System.Collections;
    using BBS.Models;
    /// <summary>
    ///		MessageManage 的摘要说明。
    /// </summary>
    public class MessageManage : System.Web.UI.Page {
        protected System.Web.UI.WebControls.DataGrid dgMessage;
        protected System.Web.UI.WebControls.DropDownList dplCategory;

        private void Page_Load(object sender, System.EventArgs e) {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack) {
                // The drop-down must be bound before ReArrangeDataSet, which reads its selected
                // item.
                dplCategory.DataSource=DplDatasource();
                dplCategory.DataTextField="Name";
                dplCategory.DataValueField="CategoryId";
                dplCategory.DataBind();
               
                dgMessage.DataSource=ReArrangeDataSet();
                dgMessage.DataBind();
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
            this.dplCategory.SelectedIndexChanged += new System.EventHandler(this.dplCategory_SelectedIndexChanged);
            this.dgMessage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMessage_PageIndexChanged);
            this.dgMessage.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMessage_CancelCommand);
            this.dgMessage.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMessage_EditCommand);
            this.dgMessage.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMessage_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        
        private DataTable ReArrangeDataSet() {
            // With no categories there is no selected item, so the grid gets a null source and
            // shows no rows.
            if(dplCategory.SelectedItem==null) return null;
            // The category name is passed with its id; category.aspx looks the table up by that
            // name, while this method takes the first table.
            DataSet ds=MessageProxy.GetByCategoryId(dplCategory.SelectedValue,dplCategory.SelectedItem.Text);
            DataTable dt=ds.Tables[0];
            // Void is stored as text; the added column is true only for exactly Y, so N or any
            // other value shows as not deleted.
            dt.Columns.Add("Deleted",typeof(bool));
            for(int i=0;i<dt.Rows.Count;i++)
                if(dt.Rows[i]["Void"].ToString()=="Y")
                    dt.Rows[i]["Deleted"]=true;
                else
                    dt.Rows[i]["Deleted"]=false;
            return dt;
        }
        
        private DataTable DplDatasource() {
            DataTable dt=new DataTable();
            dt.Columns.Add("CategoryId",typeof(string));
            dt.Columns.Add("Name",typeof(string));
            DataRow dr;

            ArrayList al=CategoryProxy.GetAllCategory();
            foreach(object obj in al) {
                Category category=(Category)obj;
                dr=dt.NewRow();
                dr[0]=category.CategoryId;
                dr[1]=category.Name;
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void dplCategory_SelectedIndexChanged(object sender, System.EventArgs e) {
            dgMessage.DataSource=ReArrangeDataSet();
            dgMessage.EditItemIndex=-1;
            // A new category starts at page 0 with no row in edit, since the old page and row
            // index refer to the previous list.
            dgMessage.CurrentPageIndex=0;
            dgMessage.DataBind();
        }

        private void dgMessage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            dgMessage.CurrentPageIndex=e.NewPageIndex;
            dgMessage.DataSource=ReArrangeDataSet();
            dgMessage.DataBind();
        }

        private void dgMessage_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            // The message id comes from the row's first cell, and the edit template must contain a
            // checkbox named chkVoid2.
            String msgId=e.Item.Cells[0].Text;
            Message msg=MessageProxy.GetById(msgId);
            System.Web.UI.WebControls.CheckBox chkVoid2=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkVoid2");
            if(chkVoid2.Checked==true)
                msg.Void="Y";
            else
                msg.Void="N";
            // All other fields are written back as loaded, so only Void changes.
            MessageProxy.SaveMessage(msg.MsgId,msg.CategoryId,msg.Author,msg.PublishDate,msg.Title,msg.Content,msg.RootId,msg.Void);

            dgMessage.EditItemIndex=-1;
            dgMessage.CurrentPageIndex=0;
            dgMessage.DataSource=ReArrangeDataSet();
            dgMessage.DataBind();
        }

        private void dgMessage_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            dgMessage.EditItemIndex=-1;
            dgMessage.DataSource=ReArrangeDataSet();
            dgMessage.DataBind();
        }

        private void dgMessage_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            dgMessage.EditItemIndex=e.Item.ItemIndex;
            dgMessage.DataSource=ReArrangeDataSet();
            dgMessage.DataBind();
        }
    }
}
