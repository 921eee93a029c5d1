/*
 * Lets a logged-in user search songs and vote for up to five at once. The first load redirects
 * anonymous visitors, then binds all songs and a category filter with a blank first entry. A
 * search rebuilds the grid from SQL assembled out of the filled-in fields. Voting collects the
 * checked rows of the grid as currently bound and writes one Sort record per song for the session
 * user. Revote clears the filters and check boxes without touching stored votes.
 */
namespace PopMusic
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using MusicClass;

	public class VoteSongs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnRevote;
		protected System.Web.UI.WebControls.Button btnVote;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgSongs;
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtSinger;
		protected System.Web.UI.WebControls.TextBox txtAlblumn;
		protected System.Web.UI.WebControls.DropDownList dplCategory;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				
				// This is checked only on the first request; on postbacks, btnVote_Click repeats
				// the check before recording votes.
				if(Session["UserObject"]==null)
				{
					Response.Redirect("./index.aspx");
				}
				this.dgSongs.DataSource =MusicClass.Songs.GetAllSongs();
				this.dgSongs.DataBind();
				this.dplCategory.DataSource =Category.GetAllCategory();
				this.dplCategory.DataTextField ="Name";
				this.dplCategory.DataValueField ="Id";
				ListItem item = new ListItem("","");
				dplCategory.DataBind();
				this.dplCategory.Items.Insert(0,item);
				this.dplCategory.SelectedValue ="";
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
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			this.btnVote.Click += new System.EventHandler(this.btnVote_Click);
			this.btnRevote.Click += new System.EventHandler(this.btnRevote_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			// "WHERE 1=1" lets each filter be appended with a leading AND whether or not an
			// earlier one was added. Name, singer and album match case-insensitively anywhere in
			// the text, and empty fields add nothing.
			String sqlStr ="SELECT * FROM PopMusic.Songs WHERE 1=1 ";
			if(this.txtName.Text!="")
				sqlStr +="AND upper(name) like '%"+this.txtName.Text.ToUpper().Replace("'","''")+"%' ";
			if(this.txtSinger.Text!="")
				sqlStr +="AND upper(singer) like '%"+this.txtSinger.Text.ToUpper().Replace("'","''")+"%' ";
			if(this.txtAlblumn.Text!="")
				sqlStr +="AND upper(alblumn) like '%"+this.txtAlblumn.Text.ToUpper().Replace("'","''")+"%' ";
			if(this.dplCategory.SelectedValue!="")
				sqlStr +="AND categoryId ='"+this.dplCategory.SelectedValue.Replace("'","''")+"'";

			dgSongs.DataSource =MusicClass.Songs.GetAllSongs(sqlStr);
			this.dgSongs.DataBind();

		}

		private void btnVote_Click(object sender, System.EventArgs e)
		{
			Hashtable htVote = null;
			if(Session["UserObject"]==null)
			{
				Response.Redirect("./index.aspx");
			}
			Users u = (Users)(Session["UserObject"]);

			// Only rows of the grid as bound now are read, so checks apply to the displayed
			// result.
			for(int i=0;i<this.dgSongs.Items.Count;i++)
			{

				if(((CheckBox)this.dgSongs.Items[i].FindControl("chkVote1")).Checked)
				{
					if(htVote==null)
					{
						htVote = new Hashtable();
					}
					// Keys are the song ids from column 0; Hashtable.Add throws if the same id
					// appears twice.
					htVote.Add(this.dgSongs.Items[i].Cells[0].Text,1);
					// The sixth checked song ends the handler with a message before any vote is
					// written. Six checks therefore record nothing, while five record all five.
					if(htVote.Count>5)
					{
						lblMessage.Text ="您的选票只有五张！";
						return;
					}

				}
			}
			// No checked songs means there is nothing to record.
			if(htVote==null)
			{
				return;
			}
			foreach(String id in htVote.Keys)
				
			{
				// Each vote gets the current server time as text and the user's id; an empty
				// string fills the second argument.
				Sort.InsertSortRecord(id,"",System.DateTime.Now.ToString(), u.Id);
			}
		}

		private void btnRevote_Click(object sender, System.EventArgs e)
		{
			this.txtAlblumn.Text ="";
			this.txtName.Text ="";
			this.txtSinger.Text ="";
			this.dplCategory.SelectedValue ="";
			for(int i=0;i<this.dgSongs.Items.Count;i++)
			{
				if(((CheckBox)this.dgSongs.Items[i].FindControl("chkVote1")).Checked)
				{
					((CheckBox)this.dgSongs.Items[i].FindControl("chkVote1")).Checked=false;

				}
			}

		}
	}
}
