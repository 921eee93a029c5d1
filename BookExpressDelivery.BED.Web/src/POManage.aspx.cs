/*
 * Administrator order list. CreateDataSource reads every order, turns ship and finish dates into
 * flags, looks up each order's courier and returns a table that is bound to dgPOManage on first
 * load and after each grid command. ItemDataBound then decides, row by row, which controls can
 * still change. An update stamps a ship or finish date and sets the chosen courier's Status to N
 * on shipping and Y on finishing. It then saves the order and records a delivery.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using BookExpressDelivery.BusinessLayer;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.BED.Web
{
	/// <summary>
	/// BED_POManage 的摘要说明。
	/// </summary>
	public class POManage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgPOManage;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				dgPOManage.DataSource = this.CreateDataSource();
				dgPOManage.DataBind();
			}
			// The message is cleared on every load, before any handler runs, so text set by a
			// handler shows only in that handler's response.
			lblMessage.Text = "";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgPOManage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgPOManage_PageIndexChanged);
			this.dgPOManage.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgPOManage_CancelCommand);
			this.dgPOManage.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgPOManage_EditCommand);
			this.dgPOManage.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgPOManage_UpdateCommand);
			this.dgPOManage.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPOManage_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private DataTable CreateDataSource()
		{
			PurchaseOrderBLL bllPO = new PurchaseOrderBLL();
			ArrayList objPOList = bllPO.GetAllPO();
			// An empty order list gives null rather than an empty table, and binding null leaves
			// the grid without rows.
			if(objPOList.Count <=0)
				return null;
			DataTable table = new DataTable();
			table.Columns.Add("POCode", typeof(string));
			table.Columns.Add("OrderDate", typeof(string));
			table.Columns.Add("Shiped", typeof(bool));
			table.Columns.Add("Finished", typeof(bool));
			table.Columns.Add("ShipTo", typeof( string));
			table.Columns.Add("ShipFees", typeof(float));
			table.Columns.Add("OriginalSum", typeof(float));
			table.Columns.Add("DiscountRatio", typeof(float));
			table.Columns.Add("ActuralIncome", typeof(float));
			table.Columns.Add("CustomerCode", typeof(string));	
			table.Columns.Add("DManCode", typeof(string));
			for(int i=0;i<objPOList.Count;i++)
			{
				DataRow row = table.NewRow();
				PurchaseOrderInfo TheOrder = (PurchaseOrderInfo)objPOList[i];
				row[0] = TheOrder.POCode;
				row[1] = TheOrder.OrderedDate;
				// An empty ShipDate means not shipped, and any other string counts as shipped; the
				// same rule holds for FinishDate on the next line.
				row[2] = (TheOrder.ShipDate == "" ? false:true);
				row[3] = (TheOrder.FinishDate == "" ? false:true);
				row[4] = TheOrder.ShipTo;
				// These values are assigned as strings to float columns, and DataTable converts
				// them as the value is assigned.
				row[5] = TheOrder.ShipFees.ToString();
				row[6] = TheOrder.OriginalSum.ToString();
				row[7] = TheOrder.DiscountRatio.ToString();
				row[8] = TheOrder.ActuralIncome.ToString();
				row[9] = TheOrder.CustomerCode;
				// There is one delivery lookup per order; an order with no delivery record gets an
				// empty courier code.
				BookDeliveryBLL bllDelivery = new BookDeliveryBLL();
				BookDeliveryInfo DInfo = bllDelivery.GetByPOCode(TheOrder.POCode);
				if(DInfo == null)
				{
					row[10] = "";
				}
				else
				{
					row[10] = DInfo.ManCode;
				}
				table.Rows.Add(row);
			}
			return table;
		}
		

		private void dgPOManage_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgPOManage.EditItemIndex = -1;
			dgPOManage.DataSource = this.CreateDataSource();
			dgPOManage.DataBind();
		}

		/// <summary>
		/// An order whose finished box is checked stays out of edit mode. If the row has no
		/// chkFinished1, FindControl returns null and edit mode is entered.
		/// </summary>
		private void dgPOManage_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// 未完成－进入修改选择状态／已完成－不改
			if(((CheckBox)e.Item.FindControl("chkFinished1")) !=null && ((CheckBox)e.Item.FindControl("chkFinished1")).Checked == true)
				dgPOManage.EditItemIndex = -1;
			else
				dgPOManage.EditItemIndex = e.Item.ItemIndex;

			dgPOManage.DataSource = this.CreateDataSource();
			dgPOManage.DataBind();
		}

		private void dgPOManage_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strPoCode = e.Item.Cells[0].Text;
			string strCustomer = e.Item.Cells[1].Text;
			PurchaseOrderBLL bllPO = new PurchaseOrderBLL();
			PurchaseOrderInfo TheOrder = bllPO.GetPOByCode(strPoCode);
			bool isShip = false;
			bool isFinished = false;
			// A disabled box counts as unchecked, so a box locked by ItemDataBound is ignored.
			// Example: an order already shipped with finish newly ticked gives isShip false and
			// isFinished true.
			if(((CheckBox)e.Item.FindControl("chkShip2")).Enabled == true)
				isShip = ((CheckBox)e.Item.FindControl("chkShip2")).Checked;
			if(((CheckBox)e.Item.FindControl("chkFinished2")).Enabled == true)
				isFinished = ((CheckBox)e.Item.FindControl("chkFinished2")).Checked;
			
			if(isShip == false && isFinished == false)
				this.lblMessage.Text = "请设置定单状态！";			
			// 按发货状态修改
			else
			{
				if(isShip == true)
				{
					// The ship date is set only on the in-memory order. If the courier check below
					// fails, the method returns and nothing is saved.
					TheOrder.ShipDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);			
					if(((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue == "")
					{
						lblMessage.Text = "请选择快递人员！";
						return;
					}
					DeliveryManBLL bllDMan1 = new DeliveryManBLL();
					DeliveryManInfo infoMan1 = bllDMan1.GetManByCode(((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue);
					// The courier's Status is saved as N at once, before the order itself is
					// saved.
					infoMan1.Status = "N";
					bllDMan1.SaveManInfo(infoMan1);
				}			
				// 按完成状态修改；未发货，不能完成，该功能已在dataBinding中加以控制
				if(isFinished == true && ((CheckBox)e.Item.FindControl("chkShip2")).Checked == false)
					lblMessage.Text = "请按顺序先发货！";
				else
				{
					// This point is reached only when finishing wasn't asked for or the ship box
					// reads as checked, because the branch above refuses finishing while it is
					// unchecked.
					if(isFinished == true)
					{
						TheOrder.FinishDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);
						// 若完成，置该快递员为可用状态
						DeliveryManBLL bllDMan2 = new DeliveryManBLL();
						// The courier comes from the row's list, which ItemDataBound locks to the
						// order's recorded courier once a delivery exists; Status Y marks that
						// courier as free again.
						DeliveryManInfo infoMan2 = bllDMan2.GetManByCode(((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue);
						infoMan2.Status = "Y";
						bllDMan2.SaveManInfo(infoMan2);
					}
					bllPO.SavePurchaseOrder(TheOrder);
					// A delivery record is saved on each successful update, whether shipping or
					// finishing. It holds an empty first value, the current time, the order code
					// and the selected courier.
					BookDeliveryInfo TheDelivery = new BookDeliveryInfo("", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo), TheOrder.POCode, ((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue);
					BookDeliveryBLL bllDelivery = new BookDeliveryBLL();
					// 须指明配送员			
					bllDelivery.SaveBookDelivery(TheDelivery);
					dgPOManage.EditItemIndex = -1;
					dgPOManage.DataSource = this.CreateDataSource();
					dgPOManage.DataBind();
				}
			}
		}

		// 定单太多需分页
		private void dgPOManage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Leaving edit mode on a page change keeps the edit index from pointing at a row on
			// the new page.
			dgPOManage.EditItemIndex = -1;
			dgPOManage.CurrentPageIndex = e.NewPageIndex;
			dgPOManage.DataSource = this.CreateDataSource();
			dgPOManage.DataBind();
		}

		private void dgPOManage_PreRender(object sender, System.EventArgs e)
		{
		}

		private void dgPOManage_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Items whose first cell names no stored order are left unchanged.
			string strPoCode = e.Item.Cells[0].Text;
			string strCustomer = e.Item.Cells[1].Text;
			PurchaseOrderBLL bllPO = new PurchaseOrderBLL();
			PurchaseOrderInfo TheOrder = bllPO.GetPOByCode(strPoCode);
			if(TheOrder == null)
				return;
			BookDeliveryBLL bllDelivery = new BookDeliveryBLL();
			BookDeliveryInfo infoDelivery = bllDelivery.GetByPOCode(TheOrder.POCode);
			
			// Not every item holds dplMan2. When the order already has a delivery, that courier is
			// appended to the list, selected and disabled; otherwise the blank entry is selected.
			if(((DropDownList)e.Item.FindControl("dplMan2"))!=null)
			{
				DeliveryManBLL bllMan = new DeliveryManBLL();
				// 当快递人员不空时，下拉框中的项应为空与该人员（即不能修改），否则下拉框中应为空与可用（即可修改）
				if(infoDelivery != null)
				{
					DeliveryManInfo infoMan = bllMan.GetManByCode(infoDelivery.ManCode);
					ListItem item = new ListItem(infoMan.ManName, infoDelivery.ManCode); 
					int i = ((DropDownList)e.Item.FindControl("dplMan2")).Items.Count;
					((DropDownList)e.Item.FindControl("dplMan2")).Items.Insert(i, item);
					if(infoDelivery != null)
					{
						((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue = infoDelivery.ManCode;
						// 当快递人员不为空时，设置其不可修改
						((DropDownList)e.Item.FindControl("dplMan2")).Enabled = false;
					}
				}
				else 
					((DropDownList)e.Item.FindControl("dplMan2")).SelectedValue = "";
			}

			// 已联完成时每项都为不可操作，此控制在页面转发前
			if(TheOrder.FinishDate != "")	//表示完成
			{
				// A finished order has all three controls disabled, so UpdateCommand reads its
				// boxes as unchecked.
				if(((CheckBox)e.Item.FindControl("chkFinished2"))!=null)
					((CheckBox)e.Item.FindControl("chkFinished2")).Enabled = false;
				if(((CheckBox)e.Item.FindControl("chkShip2"))!=null)
					((CheckBox)e.Item.FindControl("chkShip2")).Enabled = false;
				if(((DropDownList)e.Item.FindControl("dplMan2"))!=null)
					((DropDownList)e.Item.FindControl("dplMan2")).Enabled = false;
			}
			// 当已发货时
			if(TheOrder.ShipDate != "")	//表示已发货
			{
				// Once shipped, only the ship box is locked, which leaves finishing as the one
				// step still open.
				if(((CheckBox)e.Item.FindControl("chkShip2"))!=null)
					((CheckBox)e.Item.FindControl("chkShip2")).Enabled = false;
			}
		}

		/// <summary>
		/// 提取所有可用的快递员，含空字符串在内
		/// </summary>
		/// <returns></returns>
		protected DataSet DplDatasource()
		{
			DeliveryManBLL bllMan = new DeliveryManBLL();
			ArrayList manList = bllMan.GetAvailMan();

			DataTable dt = new DataTable();
			dt.Columns.Add("ManCode", typeof(string));
			dt.Columns.Add("ManName", typeof(string));	
	
			// The first row is a blank entry, and its empty ManCode is what UpdateCommand treats
			// as no courier chosen; the couriers from GetAvailMan follow in the order returned.
			DataRow row = dt.NewRow();
			row[0] = "";				
			row[1] = "";
			dt.Rows.Add(row);	
			
			for(int i=0;i<manList.Count;i++)
			{
				row = dt.NewRow();
				row[0] = ((DeliveryManInfo)manList[i]).ManCode;
				row[1] = ((DeliveryManInfo)manList[i]).ManName;
				dt.Rows.Add(row);				
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
		
			return ds;	
		}
		
		protected int GetLevelDropListIndex(string mancode)
		{
			return 0;
		}
}
}
