/*
 * Administers songs through a paged, editable grid. The grid is rebound from
 * MusicClass.Songs.GetAllSongs after every edit, cancel, page change or save. As items are bound,
 * each row's category drop-downs are set to the song's stored category. Adding a song appends a
 * blank unsaved row and opens it on the last page. Update then inserts or updates, depending on
 * whether the row has an id: it builds the SQL text here and hands it to SaveSongs.
 */
namespace PopMusic
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MusicClass;

	public class Songs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btAdd;
		protected System.Web.UI.WebControls.DataGrid dgSongs;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
				this.dgSongs.DataBind();
			}
			this.lblMessage.Text ="";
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgSongs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSongs_PageIndexChanged);
			this.dgSongs.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSongs_CancelCommand);
			this.dgSongs.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSongs_EditCommand);
			this.dgSongs.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSongs_UpdateCommand);
			this.dgSongs.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSongs_ItemDataBound);
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs for every grid item, including header and footer, which is why each drop-down
		/// lookup is checked for null first; dplCategory1 and dplCategory2 are handled alike.
		/// </summary>
		private void dgSongs_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			String songId = e.Item.Cells[0].Text;
			if((DropDownList)e.Item.FindControl("dplCategory1")!=null)
			{
				// When GetById returns null, the drop-down selects the empty entry that
				// DplDatasource supplies.
				if(MusicClass.Songs.GetById(songId)!=null)
				{
					((DropDownList)e.Item.FindControl("dplCategory1")).SelectedValue =MusicClass.Songs.GetById(songId).CategoryId;
				}
				else
				{
					((DropDownList)e.Item.FindControl("dplCategory1")).SelectedValue ="";
				}
			}
			if((DropDownList)e.Item.FindControl("dplCategory2")!=null)
			{
				if(MusicClass.Songs.GetById(songId)!=null)
				{
					((DropDownList)e.Item.FindControl("dplCategory2")).SelectedValue =MusicClass.Songs.GetById(songId).CategoryId;
				}
				else
				{
					((DropDownList)e.Item.FindControl("dplCategory2")).SelectedValue ="";
				}
			}

		}

		private void dgSongs_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgSongs.EditItemIndex =e.Item.ItemIndex;
			this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
			this.dgSongs.DataBind();

		}

		private void dgSongs_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgSongs.EditItemIndex =-1;
			this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
			this.dgSongs.DataBind();

		}

		private void dgSongs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// A row added by btAdd has an empty id cell, which the grid renders as "&nbsp;"; that
			// value selects the insert branch below.
			String sId =e.Item.Cells[0].Text;
			String sName =((TextBox)e.Item.FindControl("txtName")).Text;
			String sSinger =((TextBox)e.Item.FindControl("txtSinger")).Text;
			String sAlblumn =((TextBox)e.Item.FindControl("txtAlblumn")).Text;
			String sPubDate =((TextBox)e.Item.FindControl("txtPubDate")).Text;
			String sCategory =((DropDownList)e.Item.FindControl("dplCategory2")).SelectedValue;
			// Parsing only validates the date; the parsed value is discarded and the raw text goes
			// into the SQL. An unparsable entry shows a message and keeps the row in edit mode.
			try
			{
				DateTime pubDate=Convert.ToDateTime(sPubDate);
			}
			catch
			{
				this.lblMessage.Text ="请按\"年－月－日\"的顺序输入日期！";
				return;
			}

			// The empty value comes from the blank category entry, so saving is refused until a
			// real category is chosen.
			if(sCategory =="")
			{
				lblMessage.Text ="请选择歌曲类别！";
			}
			else
			{
				if(sId =="&nbsp;")
				{
					///insert操作
					String sqlStr ="INSERT INTO PopMusic.songs(name,singer,Alblumn,Pubdate,Categoryid) VALUES('"
						+sName.Replace("'","''")+"','"
						+sSinger.Replace("'","''")+"','"
						+sAlblumn.Replace("'","''")+"',to_date('"
						+sPubDate.Replace("'","''")+"','rrrr-mm-dd hh24:mi:ss'),'"
						+sCategory.Replace("'","''")+"')";
					MusicClass.Songs.SaveSongs(sqlStr);
					this.dgSongs.EditItemIndex =-1;

				}
				else
				{
					///update操作
					String sqlStr ="UPDATE PopMusic.songs SET name='"
						+sName.Replace("'","''")+"', singer='"
						+sSinger.Replace("'","''")+"',alblumn='"
						+sAlblumn.Replace("'","''")+"',pubdate = to_date('"
						+sPubDate.Replace("'","''")+"','rrrr-mm-dd'),categoryid='"
						+sCategory.Replace("'","''")+"' WHERE id='"
						+sId.Replace("'","''")+"'";
					MusicClass.Songs.SaveSongs(sqlStr);
					this.dgSongs.EditItemIndex =-1;


				}
				// Rebinding after the save shows the data as read back from the database instead
				// of the edited row.
				this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
				this.dgSongs.DataBind();



			}
		}

		private void dgSongs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid paging needs the full data rebound after the new page index is set.
			this.dgSongs.CurrentPageIndex =e.NewPageIndex;
			this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
			this.dgSongs.DataBind();
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			DataTable dt = MusicClass.Songs.GetAllSongs();
			DataRow dr;
			dr =dt.NewRow();
			dr[0]="";
			dr[1]="";
			dr[2]="";
			dr[3]="";
			dr[4]="";
			dr[5]="";
			dt.Rows.Add(dr);
			this.dgSongs.DataSource =dt;
			// This is the row's index within its page: with PageSize 10 and 21 rows after the add,
			// row 20 gives 20 % 10 = 0.
			this.dgSongs.EditItemIndex =(dt.Rows.Count-1)%this.dgSongs.PageSize;

			// Index 0 means the new row starts a fresh page, so the page index is set to
			// PageCount, one past the last page of the previous bind. Otherwise the grid shows the
			// last page, PageCount-1.
			if(this.dgSongs.EditItemIndex ==0)
			{
				this.dgSongs.CurrentPageIndex=this.dgSongs.PageCount;
			}
			else
				this.dgSongs.CurrentPageIndex =this.dgSongs.PageCount-1;

			this.dgSongs.DataBind();
		}

		/// <summary>
		/// Supplies category data with a blank row appended. This gives drop-downs an empty choice
		/// that matches the "" value used when no category is selected.
		/// </summary>
		protected DataSet DplDatasource()
		{
			DataSet ds = MusicClass.Category.GetAllCategory();
			DataRow dr;
			dr =ds.Tables[0].NewRow();
			dr[0]="";
			dr[1]="";
			ds.Tables[0].Rows.Add(dr);
			return ds;
		}

	}
}
