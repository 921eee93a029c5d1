/*
 * Shows a logged-in student's profile and lets him move courses between an available list and a
 * chosen list, then save the choice. Page_Load runs on every request: it checks that the itemid
 * query value equals the studentCode in session, reads the profile through
 * studentprofile.getstudentprofile, builds the student field and fills the form. On the first
 * request only, it also binds both course lists. The click handlers run after Load and rely on
 * student having been rebuilt in the same request. Select only moves list items; Reselect clears
 * the saved choices in the database at once, and Save sends each chosen course to
 * studentprofile.saveCourse.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient;
using System.Configuration;

namespace StudentMS
{
	/// <summary>
	/// Summary description for SelectCourse.
	/// </summary>
	public class SelectCourse : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.Label lblGrade;
		protected System.Web.UI.WebControls.TextBox txtProvince;
		protected System.Web.UI.WebControls.Label lblProvince;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtMonth;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.Label lblBirthDate;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtLoginName;
		protected System.Web.UI.WebControls.Label lblLoginName;
		protected System.Web.UI.WebControls.TextBox txtStudentCode;
		protected System.Web.UI.WebControls.Label lblStudentCode;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Button btnSelect;
		protected System.Web.UI.WebControls.Label lblSelectCourse;
		protected System.Web.UI.WebControls.Label lblSelectedCourse;
		protected System.Web.UI.WebControls.ListBox lstSelectedCourse;
		protected System.Web.UI.WebControls.ListBox lstCourses;
		protected System.Web.UI.WebControls.Button btnReselect;
		protected System.Web.UI.WebControls.LinkButton lnkSave;
		protected System.Web.UI.WebControls.LinkButton lnkCancel;
		protected System.Web.UI.WebControls.DropDownList dplGrade;
		protected System.Web.UI.WebControls.RadioButtonList rdbSex;
		/// <summary>
		/// Set by Page_Load on each request from the profile row; the click handlers read its
		/// StudentCode.
		/// </summary>
		protected Student student = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// itemid comes from Login's redirect; the check below sends anyone whose session
			// studentCode differs to the login page.
			string studentCode = Request.QueryString["itemid"];
			//only the student logged in may see and change his courses
			if((string)Session["studentCode"] != studentCode)
				Response.Redirect("./Login.aspx");
			string connectString = ConfigurationSettings.AppSettings["SiteOracleServer"]; 

			//create connection
			OracleConnection conn = new OracleConnection(connectString);
			

			OracleCommand comm = new OracleCommand("studentprofile.getstudentprofile",conn);

			OracleParameter varStudentCode = new OracleParameter("varStudentCode",OracleType.VarChar,20);
			varStudentCode.Direction = ParameterDirection.Input;
			varStudentCode.Value = studentCode;

			//out put the select cursor
			OracleParameter info = new OracleParameter("result",OracleType.Cursor);
			// The procedure returns the profile through this cursor output parameter, and
			// ExecuteReader exposes that cursor's rows as the reader.
			info.Direction = ParameterDirection.Output;

			 //add paramaters
			comm.Parameters.Add(varStudentCode);
			comm.Parameters.Add(info);

			comm.CommandType = CommandType.StoredProcedure;

			try
			{
				conn.Open();
				
				//Reader to get all informaiton of a student
				OracleDataReader reader = comm.ExecuteReader();//the parameter "info" is an output cursor!

				//read them all!
				if(reader.Read())
				{
					// Columns 1 to 9 are read in the order the Student constructor takes them.
					// Column 0 is not read; the code from the query string is used instead.
					string loginName = (string)reader.GetOracleString(1);
					string password = reader[2].ToString();
					string name = reader[3].ToString();
					string sex = reader[4].ToString();
					DateTime birthday = (DateTime)reader.GetOracleDateTime(5);
					string province = reader[6].ToString();
					string grade = reader[7].ToString();
					string description = reader[8].ToString();
					string _void = reader[9].ToString();
					student = new Student(studentCode,loginName,password,name,sex,birthday,province,grade,description,_void);
					
					// The text boxes are refilled from the database on every request, postbacks
					// included.
					txtStudentCode.Text  = student.StudentCode;
					txtLoginName.Text = student.LoginName;
					txtName.Text = student.Name;
					txtYear.Text = student.BirthDate.Year.ToString();
					txtMonth.Text = student.BirthDate.Month.ToString();
					txtDate.Text = student.BirthDate.Day.ToString();
					txtProvince.Text = student.Province;
					// Setting SelectedValue to a value that is not among the items throws
					// ArgumentOutOfRangeException. student.Grade and student.Sex must therefore
					// match item values in the markup.
					dplGrade.SelectedValue = student.Grade;
					txtDescription.Text = student.Description;
					//sex radio button use selected value!!
					rdbSex.SelectedValue = student.Sex;
				}
				else//no such student
					Response.Redirect("./Login.aspx");

				//isn't post back , bind data!
				if(!this.Page.IsPostBack)
				{
					// Available courses are those whose code is not in this student's rows of
					// students_course_list, and the second query takes those that are. The
					// parameter is lowercased to match lower(studentCode).
					string sqlCommand= "select * from courses \r\n" +
						"where coursecode not in \r\n" +
						"(select CourseCode from students_course_list where lower(studentCode) = :studentCode)";
					OracleDataAdapter da = new OracleDataAdapter(sqlCommand,conn);
					da.SelectCommand.Parameters.Add("studentCode",OracleType.VarChar).Value = student.StudentCode.ToLower();
					DataSet dset = new DataSet();

					// Both result tables go into the same DataSet under different names.
					da.Fill(dset,"AvailCourses");//for the courses not yet selected
					lstCourses.DataSource = dset.Tables["AvailCourses"];
					lstCourses.DataTextField = "Name";
					lstCourses.DataValueField = "CourseCode";
					lstCourses.DataBind();

					//for selected courses
					string sqlSelected = "select * from courses \r\n" +
						"where coursecode in \r\n" +
						"(select CourseCode from students_course_list where lower(studentCode) = :studentCode)";

					da = new OracleDataAdapter(sqlSelected,conn);
					da.SelectCommand.Parameters.Add("studentCode",OracleType.VarChar).Value = student.StudentCode.ToLower();
					da.Fill(dset,"SelectedCourses");
			
					lstSelectedCourse.DataSource = dset.Tables["SelectedCourses"];
					lstSelectedCourse.DataTextField = "Name";
					lstSelectedCourse.DataValueField = "CourseCode";
					lstSelectedCourse.DataBind();
				}
			}
			finally
			{			
				// The finally closes the connection even when Response.Redirect inside the try
				// ends the request.
				conn.Close();
			}
			
			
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
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			this.btnReselect.Click += new System.EventHandler(this.btnReselect_Click);
			this.lnkSave.Click += new System.EventHandler(this.lnkSave_Click);
			this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Changes only the two list boxes; nothing reaches the database until Save. Page_Load does
		/// not rebind the lists on postback, so the moved items are what Save later reads.
		/// </summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			//Move items from left
			foreach(ListItem li in lstCourses.Items)
			{
				// The same ListItem object is added to the right list; the second loop then takes
				// it out of the left list.
				if(li.Selected)
					lstSelectedCourse.Items.Add(li);				
			}
			//remove items from Left
			foreach(ListItem li in lstSelectedCourse.Items)
			{
				// Removes from the left list every item now in the right list, which covers both
				// the items just moved and any that were already there.
				lstCourses.Items.Remove(li);
			}
		}

		/// <summary>
		/// Unlike Select, this changes the database at once through resetCourses for
		/// student.StudentCode, so a later Cancel does not bring the removed rows back.
		/// </summary>
		private void btnReselect_Click(object sender, System.EventArgs e)
		{
			foreach(ListItem li in lstSelectedCourse.Items)
				lstCourses.Items.Add(li);
			lstSelectedCourse.Items.Clear();

			//Remove StudentCourseList. a store procedure to remove all these StudentCourseList
			OracleConnection conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);
			OracleCommand comm = new OracleCommand("studentprofile.resetCourses",conn);
			comm.CommandType = CommandType.StoredProcedure;

			//Put studentCode
			OracleParameter studentCode = new OracleParameter("vstudentCode",OracleType.VarChar,20);
			studentCode.Direction = ParameterDirection.Input;
			studentCode.Value = student.StudentCode;
			comm.Parameters.Add(studentCode);

			//excute
			conn.Open();
			// Open runs before the try, so if it fails the exception propagates and the finally
			// does not run.
			try
			{
				comm.ExecuteNonQuery();//remove courses from StudentCourseList
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// One command is reused for every chosen course: the student code and both scores stay
		/// fixed, with the scores at 0, and only the course code changes from item to item.
		/// </summary>
		private void lnkSave_Click(object sender, System.EventArgs e)
		{
			OracleConnection conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);
			OracleCommand comm = new OracleCommand("studentprofile.saveCourse",conn);
			OracleParameter studentCode = new OracleParameter("vstudentCode",OracleType.VarChar,20);
			studentCode.Direction = ParameterDirection.Input;
			studentCode.Value = student.StudentCode;

			OracleParameter score = new OracleParameter("vscore",OracleType.Float,8);
			score.Direction = ParameterDirection.Input;
			score.Value = 0;//default empty!

			OracleParameter secondScore = new OracleParameter("vsecondScore",OracleType.Float,8);
			secondScore.Direction = ParameterDirection.Input;
			secondScore.Value = 0;//default empty!

			OracleParameter result = new OracleParameter("result",OracleType.Int32,4);
			result.Direction = ParameterDirection.Output;

			comm.Parameters.Add(studentCode);
			comm.Parameters.Add(score);
			comm.Parameters.Add(secondScore);
			comm.Parameters.Add(result);

			comm.CommandType = CommandType.StoredProcedure;//procdeure
			
			conn.Open();
			try
			{
				foreach(System.Web.UI.WebControls.ListItem li in lstSelectedCourse.Items)
				{
					// A fresh vcourseCode is added before each execute and removed after it, so
					// every call carries the same five parameters; with two chosen courses, the
					// procedure runs twice.
					OracleParameter courseCode = new OracleParameter("vcourseCode",OracleType.VarChar,20);
					courseCode.Direction = ParameterDirection.Input;
					courseCode.Value = li.Value;
					comm.Parameters.Add(courseCode);
					comm.ExecuteNonQuery();
					comm.Parameters.Remove(courseCode);//remove it, for each add!
				}
				// Reached only if every call succeeded; an exception partway leaves the earlier
				// courses already saved. The redirect ends the request, and the finally still
				// closes the connection.
				Response.Redirect("./FunctionLists.aspx?itemid=" + student.StudentCode);
			}
			finally
			{
				conn.Close();
			}
			
		}

		private void lnkCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves without saving, so list changes made with Select are dropped.
			Response.Redirect("./FunctionLists.aspx?itemid=" + student.StudentCode);
		}
	}
}
