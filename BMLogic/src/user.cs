/*
 * Holds one user's login data and looks users up in bookmanage.users by login name, ignoring case.
 * GetUserByName fills the current instance and returns it. CanBorrowBook refuses a user who has
 * any overdue open loan.
 */
using System;
using QUAVINIX;

namespace BMLogic
{
	public class User
	{
		private string _userid;
		private string _loginName;
		private string _password;
		private string _isAdmin;

		public string UserId 
		{
			get{return _userid;}
			set{_userid=value;}
		}

		public string LoginName 
		{
			get{return _loginName;}
			set{_loginName=value;}
		}

		public string Password 
		{
			get{return _password;}
			set{_password=value;}
		}

		public string IsAdmin 
		{
			get{return _isAdmin;}
			set
			{
				// Only the exact value "Y" gives admin. Anything else, including "y" or null, is
				// stored as "N".
				if(value=="Y")
					_isAdmin="Y";
				else
					_isAdmin="N"; 
			}
		}

		public User()
		{
	
		}

		public User(string userid, string loginName, string password, string isAdmin)
		{
			this.UserId = userid;
			this.LoginName =  loginName;
			this.Password = password;
			this.IsAdmin = isAdmin;
		}

		public User GetUserByName( string loginName)
		{
			// The name is upper-cased and its single quotes are doubled, so matching ignores case.
			string sql = "select * from bookmanage.users where upper(loginName) = '"+loginName.ToUpper().Replace("'", "''")+"'";
			System.Data.OracleClient.OracleDataReader dr = new DBServer().executeDR( sql, SqlCommandType.Text);
			if(dr.Read())
			{
				// Columns are read by position with no null checks, so a null in any of the first
				// four columns throws.
				this.UserId= dr.GetString(0);
				this.LoginName = dr.GetString(1);
				this.Password = dr.GetString(2);
				this.IsAdmin = dr.GetString(3);
				dr.Close();
				return this;
			}
			else
			{
				dr.Close();
				return null;
			}
		}

		public bool CanBorrowBook( User user )
		{
			// An overdue loan is one that is open, has no actual return date and has a planned
			// return date before sysdate. The user code is passed as the :usercode bind parameter.
			string sql = "select count(rownum) from bookmanage.borrow"
				+" where upper(Finished) = 'N' and actreturnDate is null and planReturnDate < sysdate"
				+" and upper(usercode) = upper(:usercode)";
			System.Data.OracleClient.OracleParameter parm = new System.Data.OracleClient.OracleParameter("usercode", System.Data.OracleClient.OracleType.VarChar);
			parm.Value = user.UserId;
			Int32 n = Convert.ToInt32(new DBServer().exeScalar( sql, SqlCommandType.Text, parm ));
			// A single overdue loan is enough to refuse. Zero overdue loans allows borrowing.
			if( n>0 )
				return false;
			else
				return true;
		}
	}
}
