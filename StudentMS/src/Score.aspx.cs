/*
 * Lets a logged-in teacher view and grade the students in his courses. Page_Load sends away any
 * request whose itemid query value differs from the teacherCode in session. On the first request
 * it fills the course dropdown and binds the score grid for the selected course. The grid's edit,
 * cancel and update events switch DataGrid.EditItemIndex and rebind through BindDG; update also
 * writes both scores to students_course_list after range checks. The conn, comm and da fields are
 * recreated on each use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using StudentMS;
using System.Data.OracleClient;
using System.Configuration;

namespace StudentMS
{
	/// <summary>
	/// Summary description for Score.
	/// </summary>
	public class Score : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgScore;
		protected OracleConnection conn;
		protected OracleCommand comm;
		protected System.Web.UI.WebControls.DropDownList dplCourses;
		protected System.Web.UI.WebControls.LinkButton lnkReturn;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected OracleDataAdapter da;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			//only the teacher logged in may see and grade his courses
			if((string)Session["teacherCode"] != Request.QueryString["itemid"])
				Response.Redirect("./Login.aspx");
			// The dropdown and grid are filled here only on the first request; on postbacks the
			// event handlers rebind the grid.
			if(!this.Page.IsPostBack)
			{
				//all the course this teacher contributed
				string selectSql = "select courseCode,name from courses where lower(teacherCode) =:teacherCode";
				string connString = ConfigurationSettings.AppSettings["SiteOracleServer"];

				conn = new OracleConnection(connString);
				DataSet ds = new DataSet();

				// Only the column side is lowered. The itemid value is already lowercase, because
				// Login redirects with the lowercased code and the session check above requires
				// the same value; for example a stored T01 matches itemid t01.
				da = new OracleDataAdapter(selectSql,conn);
				// If itemid is absent and the session has no teacherCode either, both are null and
				// the check passes; DBNull is then bound and the SQL comparison matches no rows.
				da.SelectCommand.Parameters.Add("teacherCode",OracleType.VarChar).Value = (object)Request.QueryString["itemid"] ?? DBNull.Value;
				// Fill opens and closes the connection itself when it starts closed, so no
				// connection from these fills is left open.
				da.Fill(ds,"CoursesList");

				dplCourses.DataSource = ds.Tables["CoursesList"];
				dplCourses.DataTextField ="name";
				dplCourses.DataValueField ="courseCode";
				dplCourses.DataBind();
				// With AutoPostBack, choosing a course posts back at once and raises
				// dplCourses_SelectedIndexChanged.
				dplCourses.AutoPostBack = true;

				// BindDG reads dplCourses.SelectedValue, so it must run after the DataBind above;
				// at that point the selected value is the first bound course.
				BindDG();
				conn.Close();
			}
			// Cleared on every request before the event handlers run, so a message set by a
			// handler shows only in that handler's response.
			lblMessage.Text = "";
			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

			this.dplCourses.SelectedIndexChanged += new System.EventHandler(this.dplCourses_SelectedIndexChanged);
			this.dgScore.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgScore_CancelCommand);
			this.dgScore.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgScore_EditCommand);
			this.dgScore.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgScore_UpdateCommand);
			this.lnkReturn.Click += new System.EventHandler(this.lnkReturn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Rebinds the grid to the newly chosen course with the same query as BindDG; EditItemIndex
		/// is not changed here.
		/// </summary>
		private void dplCourses_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string selectSql = "select * from stu_crs_detail where lower(courseCode)= lower(:courseCode)";
			string connString = ConfigurationSettings.AppSettings["SiteOracleServer"];

			conn = new OracleConnection(connString);
			DataSet ds = new DataSet();

			da = new OracleDataAdapter(selectSql,conn);
			da.SelectCommand.Parameters.Add("courseCode",OracleType.VarChar).Value = dplCourses.SelectedValue;
			da.Fill(ds,"Score");

			dgScore.DataSource = ds.Tables["Score"];
			dgScore.DataBind();
			
		}
		
		/// <summary>
		/// Sets the conn and comm fields for commandText. It maps type 0 to StoredProcedure, 1 to
		/// TableDirect and 2 to Text; any other value keeps the command's default type. It does not
		/// open the connection or add parameters.
		/// </summary>
		private void getConnection(string commandText,int type)
		{
			conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);
			comm = new OracleCommand(commandText,conn);
			
			if(type == 0)
				comm.CommandType = CommandType.StoredProcedure;
			else if(type == 1)
				comm.CommandType = CommandType.TableDirect;
			else if(type == 2)
				comm.CommandType = CommandType.Text;
			else
			{}

		}
		  
		/// <summary>
		/// lower() on both sides makes the course code match case-insensitive; for example a
		/// dropdown value MATH1 matches rows stored as math1.
		/// </summary>
		private void BindDG()
		{
			string selectSql = "select * from stu_crs_detail where lower(courseCode)= lower(:courseCode)";
			string connString = ConfigurationSettings.AppSettings["SiteOracleServer"];

			conn = new OracleConnection(connString);
			DataSet ds = new DataSet();

			da = new OracleDataAdapter(selectSql,conn);
			da.SelectCommand.Parameters.Add("courseCode",OracleType.VarChar).Value = dplCourses.SelectedValue;
			da.Fill(ds,"Score");

			dgScore.DataSource = ds.Tables["Score"];
			dgScore.DataBind();
		}

		private void dgScore_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode, and the rebind is what makes the grid draw the row
			// read-only again.
			dgScore.EditItemIndex = -1;
			BindDG();
		}

		private void dgScore_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// ItemIndex is the row's position in the grid's current rows; the rebind draws that
			// row with its edit template.
			dgScore.EditItemIndex = e.Item.ItemIndex;
			BindDG();
		}

		private void dgScore_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//update action
			//the student profile
			string studentCode = e.Item.Cells[1].Text;
			// Cells[1] and Cells[3] must hold the student code and course code columns of the grid
			// markup; moving those columns changes what these lines read.
			string courseCode = e.Item.Cells[3].Text;
			float score;
			float secondScore;
			try
			{
				// float.Parse throws on empty or non-numeric text, and a missing template control
				// would throw on .Text. Both cases land in the catch, which skips the update.
				score = float.Parse(((TextBox)e.Item.FindControl("txtScore")).Text);
				secondScore = float.Parse(((TextBox)e.Item.FindControl("txtSecondScore")).Text);

				// Both scores must lie in 0 to 100, inclusive.
				if(score <0 || secondScore <0 ||score > 100 || secondScore >100)
				{
					lblMessage.Text = "输入数据错误,不能为负数或者超过100!";
					return;
				}
				// A second score is refused once the first score passes. For example, 75 with a
				// second score of 40 is rejected, while 55 with 70, or 75 with 0, goes on to the
				// update.
				if(score >= 60 && secondScore >0)
				{
					secondScore = 0;
					lblMessage.Text = "初试已经及格,不用参加补考,请修正!";
					return;
				}

			}
			catch(Exception msg)
			{
				lblMessage.Text = "类型转换失败,请确认输入成绩为数字!";
				Response.Write(msg.Message);
				return;
			}
			string updateCommand = "update students_course_list set score =:score, secondscore=:secondScore where studentCode = :studentCode and courseCode =:courseCode";
		

			// These locals hide the page fields conn and comm inside this method.
			OracleConnection conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);
			OracleCommand comm = new OracleCommand(updateCommand,conn);
			comm.CommandType = System.Data.CommandType.Text;
			comm.Parameters.Add("score",OracleType.Float).Value = score;
			comm.Parameters.Add("secondScore",OracleType.Float).Value = secondScore;
			comm.Parameters.Add("studentCode",OracleType.VarChar).Value = studentCode;
			comm.Parameters.Add("courseCode",OracleType.VarChar).Value = courseCode;
			try
			{
				conn.Open();
				// ExecuteScalar runs the UPDATE and its return value is ignored. An update that
				// matches no row is not reported.
				comm.ExecuteScalar();
				// Edit mode ends only after a successful update; on an exception the row stays
				// editable and the error text is shown.
				dgScore.EditItemIndex = -1;

			}
			catch(Exception msg)
			{
				lblMessage.Text = msg.Message;
			}
			finally
			{
				conn.Close();
			}

			//Redraw
			BindDG();
		}

		private void lnkReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./Login.aspx");
		}
	}
}
