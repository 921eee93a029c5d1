/*
 * Holds one user account as five strings, each behind a plain get/set property with no checks.
 * IsAdmin is a string rather than a bool, so its meaning depends on the text callers store in it.
 */
using System;
namespace Models
{
	/// <summary>
	/// Users实体类
	/// </summary>
	public class Users
	{
		public Users()
		{}
		public Users(string userid, string loginName, string password, string isAdmin, string Void)
		{
			UserId = userid;
			LoginName = loginName;
			Password = password;
			IsAdmin = isAdmin;
            // this. is needed because the parameter named Void hides the property of the same
            // name; without it the parameter would be assigned to itself.
            this.Void = Void;
		}

		#region Model
		private string _userid;
		private string _loginName;
		private string _password;
		private string _isAdmin;
		private string _void;
		/// <summary>
		/// 用户编号
		/// </summary>
		public string UserId
		{
			set{ _userid=value;}
			get{return _userid;}
		}
        /// <summary>
        /// 用户登录账户
        /// </summary>
        public string LoginName
        {
            set { _loginName = value; }
            get { return _loginName; }
        }
		/// <summary>
		/// 账户密码
		/// </summary>
		public string Password
		{
			set{ _password=value;}
			get{return _password;}
		}
		/// <summary>
		/// 账户是否为管理员
		/// </summary>
		public string IsAdmin
		{
			set{ _isAdmin=value;}
			get{return _isAdmin;}
		}
		/// <summary>
		/// 备用
		/// </summary>
		public string Void
		{
			set{ _void=value;}
			get{return _void;}
		}
		#endregion Model

	}
}
