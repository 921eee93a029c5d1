/*
 * Lists the signed-in customer's purchase orders as rows of a server table and, when the query
 * string names one of those orders, fills a detail panel with that order's fields. Page_Load does
 * all the work on the first request only. Each row links back to this page with its order code, so
 * choosing a row reloads the page in detail mode. OnInit wires the load and return-button
 * handlers.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BookExpressDelivery.BusinessLayer;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.BED.Web
{
	public class QueryPO : Page
	{
		protected TextBox txtPOCode;
		protected TextBox txtShipTo;
		protected TextBox txtFees;
		protected TextBox txtActuralFees;
		protected TextBox txtAllFees;
		protected Panel PODetailPane;
		protected Label lblTitle;
		protected Button btnReturn;
		protected Table tbPOList;
		
		private void Page_Load(object sender, EventArgs e)
		{
            if (!Page.IsPostBack)
			{
                // A CustomerInfo is stored under "UserObject" at login; with no signed-in customer
                // the visitor is sent to the login page.
                if (Session["UserObject"] == null)
                    Response.Redirect("./Login.aspx");
                // Response.Redirect with one argument ends the response, so this cast runs only
                // when a customer is in the session.
                string strCustomerCode = ((BookExpressDelivery.Modules.CustomerInfo)Session["UserObject"]).CustomerCode;
				
                PurchaseOrderBLL pb = new BookExpressDelivery.BusinessLayer.PurchaseOrderBLL();
                ArrayList list = pb.GetPOByCustomer(strCustomerCode);
				// A null list returns before the detail panel's visibility is set.
				if(list == null)
					return;
                for (int i = 0; i < list.Count; i++)
                {
                    PurchaseOrderInfo po = (PurchaseOrderInfo)list[i];
                    TableRow row = new TableRow();
                    TableCell cell = new TableCell();
                    cell.Text = po.POCode;
                    row.Cells.Add(cell);
                    cell = new TableCell();
                    cell.Text = po.OrderedDate;
                    row.Cells.Add(cell);
                    cell = new TableCell();
                    cell.Text = po.ActuralIncome.ToString();
                    row.Cells.Add(cell);
                    cell = new TableCell();
                    // Maps the three known status values to Chinese labels; any other value leaves
                    // the cell empty.
                    switch (po.POStatus)
                    {
                        case "UnHandle":
                            cell.Text = "未处理";
                            break;
                        case "Handling":
                            cell.Text = "处理中";
                            break;
                        case "Handled":
                            cell.Text = "已处理";
                            break;
                    }
                    row.Cells.Add(cell);
                    cell = new TableCell();
                    string link = "./QueryPO.aspx?POCode=" + po.POCode;
                    cell.Text = "<a href=\"" + link + "\">详情</a>";
                    row.Cells.Add(cell);
                    this.tbPOList.Rows.Add(row);
                }
                string strPOCode = Request.QueryString["POCode"];
                bool isOwnPO = false;
                // Details are shown only when the requested code matches an order in this
                // customer's own list. For example, if the list holds A1 and A2 and the URL has
                // POCode=B7, isOwnPO stays false and the panel is hidden.
                if (strPOCode != "" && strPOCode != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (((PurchaseOrderInfo)list[i]).POCode == strPOCode)
                        {
                            isOwnPO = true;
                            break;
                        }
                    }
                }
                if (isOwnPO)
                {
                    PurchaseOrderBLL pob = new PurchaseOrderBLL();
                    // The order is fetched again by its code rather than taken from the list.
                    PurchaseOrderInfo poInfo = pob.GetPOByCode(strPOCode);
                    this.txtPOCode.Text = poInfo.POCode;
                    this.txtShipTo.Text = poInfo.ShipTo;
                    this.txtFees.Text = poInfo.ShipFees.ToString();
                    // The "actural fees" box gets OriginalSum, and the "all fees" box gets
                    // ActuralIncome, the same value shown in the list's third column.
                    this.txtActuralFees.Text = poInfo.OriginalSum.ToString();
                    this.txtAllFees.Text = poInfo.ActuralIncome.ToString();
                    PODetailPane.Visible = true;
                }
                else
                    PODetailPane.Visible = false;
			}
		}

		/// <summary>
		/// Page_Load is private and is subscribed only through InitializeComponent, so without this
		/// call the page would render nothing.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{   
            btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Clicking the return button sends the visitor to the book listing page.
            Response.Redirect("./BookShow.aspx");
        }
		
	}
}
