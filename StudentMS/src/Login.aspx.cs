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
	/// Summary description for Login.
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label lblPassword;
		protected System.Web.UI.WebControls.LinkButton lnkLoginIn;
		protected System.Web.UI.WebControls.LinkButton lnkRegister;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtPassword;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.Page.IsPostBack)
				lblMessage.Text  = "";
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
			this.lnkLoginIn.Click += new System.EventHandler(this.lnkLoginIn_Click);
			this.lnkRegister.Click += new System.EventHandler(this.lnkRegister_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lnkLoginIn_Click(object sender, System.EventArgs e)
		{
			string actualLoginName = txtUserName.Text;
			string actualPassword = txtPassword.Text;
			Connect(actualLoginName,actualPassword);
		}
		private void Connect(string userName, string password)
		{
			OracleConnection conn = new OracleConnection(ConfigurationSettings.AppSettings["SiteOracleServer"]);

			OracleCommand comm = new OracleCommand("StudentProfile.login", conn);
			comm.CommandType = System.Data.CommandType.StoredProcedure;

			OracleParameter loginName  = new OracleParameter("var_loginName",OracleType.VarChar,20);
			loginName.Direction = ParameterDirection.Input;
			loginName.Value = userName;

			OracleParameter pwd = new OracleParameter("var_password",OracleType.VarChar,20);
			pwd.Direction = ParameterDirection.Input;
			pwd.Value = password;

			OracleParameter code = new OracleParameter("Code",OracleType.VarChar,20);
			//for a return value,just pass in an empty string ,it means nothing
			code.Direction = ParameterDirection.Output;
			code.Value = "";

			//  1--Student    2--Teacher    -1--Login Rrror 
			OracleParameter flag= new OracleParameter("result",OracleType.Number,6);
			flag.Direction = ParameterDirection.Output;

			comm.Parameters.Add(loginName);
			comm.Parameters.Add(pwd);
			comm.Parameters.Add(code);
			comm.Parameters.Add(flag);

			     
			try
			{
				if(conn.State != ConnectionState.Open)
					conn.Open();
				comm.ExecuteNonQuery();
				
				// find out the return value of stored procedure(student code or teacher code)
				string strFlag = comm.Parameters[3].Value.ToString();
				if(int.Parse(strFlag) == 1)
				{	
					//get the studentID returned by the Stored Procedure ' login'
					string theCode= comm.Parameters[2].Value.ToString();
					lblMessage.Text = "";
					Session["studentCode"] = theCode;
					Response.Redirect("./SelectCourse.aspx?itemid="+theCode);
				}
				else if(int.Parse(strFlag) == 2)
				{
					lblMessage.Text = "";
					string theCode = comm.Parameters[2].Value.ToString();
					Session["teacherCode"] = theCode.ToLower();
					Response.Redirect("./Score.aspx?itemid="+theCode.ToLower());
				}
				else
					lblMessage.Text = "登录用户名/密码错误，请重试";
				comm.Parameters.Clear();				
			}
			finally
			{
			    conn.Close();	
			}
			
		}

		private void lnkRegister_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("./Register.aspx");
		}
	}
}
