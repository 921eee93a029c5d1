/*
 * Registers a new student from the form. The click handler first turns the three birth date boxes
 * into a DateTime and stops with a message if that fails. It then passes every field to the stored
 * procedure studentprofile.saveStudentProfile. The procedure answers through two output
 * parameters, a student code and a numeric result, and the result is matched against the Result
 * enum to choose the text shown in lblMessage. Cancel returns to the login page without saving
 * anything.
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
	/// Summary description for Register.
	/// </summary>
	public class Register : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblStudentCode;
		protected System.Web.UI.WebControls.Label lblPassword;
		protected System.Web.UI.WebControls.Label lblRetryPassword;
		protected System.Web.UI.WebControls.TextBox txtStudentCode;
		protected System.Web.UI.WebControls.TextBox txtLoginName;
		protected System.Web.UI.WebControls.TextBox txtPassword1;
		protected System.Web.UI.WebControls.TextBox txtPassword2;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.Label lblBirthDate;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.TextBox txtMonth;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.Label lblProvince;
		protected System.Web.UI.WebControls.TextBox txtProvince;
		protected System.Web.UI.WebControls.Label lblGrade;
		protected System.Web.UI.WebControls.Label lblDesc;
		protected System.Web.UI.WebControls.LinkButton lnkRegister;
		protected System.Web.UI.WebControls.LinkButton lblCancel;
		protected System.Web.UI.WebControls.TextBox txtDesc;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.CompareValidator validPassword;
		protected System.Web.UI.WebControls.DropDownList dplGrade;
		protected System.Web.UI.WebControls.RadioButtonList rdbSex;
		protected System.Web.UI.WebControls.Label lblLoginName;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Load runs before the click handlers on every request, postbacks included, so a
			// message set by lnkRegister_Click is shown only in the response that set it.
			lblMessage.Text = "";//clear all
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
			this.lnkRegister.Click += new System.EventHandler(this.lnkRegister_Click);
			this.lblCancel.Click += new System.EventHandler(this.lblCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lnkRegister_Click(object sender, System.EventArgs e)
		{
			string loginName = txtLoginName.Text;
			string password1 = txtPassword1.Text;
			string password2 = txtPassword2.Text;
			string name = txtName.Text;//the name
			string sex = rdbSex.SelectedValue;
			string birthYear = txtYear.Text;
			string birthMonth = txtMonth.Text;
			string birthDate = txtDate.Text;
			DateTime birthday;
			// new DateTime throws if a box is empty or not a number, or if the three values are
			// not a real date; for example year 2001, month 2, day 30 throws. The catch writes the
			// exception text and a prompt straight into the response and returns before any
			// database work.
			try
			{
				//convert to datetime
				birthday = new DateTime(int.Parse(birthYear),int.Parse(birthMonth),int.Parse(birthDate));
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				Response.Write("请正确输入出生年月");		
				return;
			}

			string province = txtProvince.Text;
			string grade = dplGrade.SelectedValue;
			string desc = txtDesc.Text;

			OracleConnection conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);
			
			 //save the profile information include Grade and Courses
			OracleCommand comm= new OracleCommand("studentprofile.saveStudentProfile",conn);
			
			// Because this parameter is Output, the value set below is not sent as input; the
			// procedure fills it with the new student's code.
			OracleParameter studentCode = new OracleParameter("varStudentCode",OracleType.VarChar,20);
			studentCode.Direction = ParameterDirection.Output;
			studentCode.Value ="";
			
			OracleParameter vLoginName  = new OracleParameter("varLoginName",OracleType.VarChar,20);
			vLoginName.Direction = ParameterDirection.Input;
			vLoginName.Value = loginName;

			OracleParameter vPassword = new OracleParameter("varPassword",OracleType.VarChar,20);
			vPassword.Direction = ParameterDirection.Input;
			vPassword.Value = password1;
			
			OracleParameter vName = new OracleParameter("varName",OracleType.VarChar,20);
			vName.Direction = ParameterDirection.Input;
			vName.Value = name;
			
			OracleParameter vSex = new OracleParameter("varSex",OracleType.VarChar,20);
			vSex.Direction = ParameterDirection.Input;
			vSex.Value = sex;
			
			OracleParameter vBirthDate = new OracleParameter("varBirthDate",OracleType.DateTime,7);
			vBirthDate.Direction = ParameterDirection.Input;
			vBirthDate.Value = birthday;

			OracleParameter vProvince = new OracleParameter("varProvince",OracleType.VarChar,20);
			vProvince.Direction = ParameterDirection.Input;
			vProvince.Value = province;
			
			OracleParameter vGrade  = new OracleParameter("varGrade",OracleType.VarChar,20);
			vGrade.Direction = ParameterDirection.Input;
			vGrade.Value = grade;

			OracleParameter vDescription = new OracleParameter("varDescription",OracleType.VarChar,20);
			vDescription.Direction = ParameterDirection.Input;
			vDescription.Value = desc;

			// varVoid is always sent as the fixed value "N"; the form has no field for it.
			OracleParameter vVoid = new OracleParameter("varVoid",OracleType.VarChar,20);
			vVoid.Direction = ParameterDirection.Input;
			vVoid.Value = "N";

			// Numeric outcome code from the procedure, compared with Result values after the call.
			OracleParameter outputResult = new OracleParameter("result",OracleType.Number,8);
			outputResult.Direction = ParameterDirection.Output;

			// The Add order fixes the positions: studentCode is Parameters[0] and outputResult is
			// Parameters[10], the indexes read after the call. If you reorder these Adds, those
			// indexes must change too.
			comm.Parameters.Add(studentCode);
			comm.Parameters.Add(vLoginName);
			comm.Parameters.Add(vPassword);
			comm.Parameters.Add(vName);
			comm.Parameters.Add(vSex);
			comm.Parameters.Add(vBirthDate);
			comm.Parameters.Add(vProvince);
			comm.Parameters.Add(vGrade);
			comm.Parameters.Add(vDescription);
			comm.Parameters.Add(vVoid);
			comm.Parameters.Add(outputResult);

			comm.CommandType =System.Data.CommandType.StoredProcedure;

			try
			{
				// Any exception from Open, the procedure or the result conversion lands in the
				// catch below. The finally closes the connection whether the call succeeded,
				// failed or returned from the catch.
				conn.Open();
				comm.ExecuteNonQuery();//return the student code!

				string theCode = comm.Parameters[0].Value.ToString();
				int flag =Convert.ToInt32( comm.Parameters[10].Value);
				// Only 1 (SUCCESS), -1 (LOGIN_IN_USE) and -2 (DBERROR) set a message. Any other
				// code, for example -7, leaves lblMessage empty, as Page_Load set it.
				if(flag == (int)Result.SUCCESS)//successfully!
					lblMessage.Text = "注册成功，请重新登录！";
				else if(flag == (int)Result.LOGIN_IN_USE)
					lblMessage.Text = "登录名已存在，请更改!";
				else if(flag == (int)Result.DBERROR)
					lblMessage.Text = "数据库错误！";

			}
			catch(Exception msg)
			{
				// Shows a general failure message and also writes the raw exception text into the
				// response; the return still runs the finally block.
				lblMessage.Text = "注册失败,请确认输入信息正确";
				Response.Write(msg.Message);
				return;
			}
			finally
			{
				conn.Close();
			}
		}

		private void lblCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves the page without calling the database.
			Response.Redirect("./Login.aspx");
		}

		private void chkSex_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
