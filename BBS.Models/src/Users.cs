/*
 * Holds one user account record as six string fields behind plain get/set properties. It can be
 * filled one property at a time after the empty constructor, or all at once through the
 * six-argument one.
 */
using System;

namespace BBS.Models
{
    public class Users
    {
        private string _userid;
     
        private string _loginName;

        private string _password;

        private string _isAdmin;

        private string _void;

        private string _loginIn;


       

        /// <summary>
        /// All fields start null.
        /// </summary>
        public Users()
        { }

        /// <summary>
        /// The parameter named Void hides the property of the same name, so the this qualifier on
        /// the assignment is required; without it the parameter would just be assigned to itself.
        /// </summary>
        public Users(string userid,string loginName,string password,string isAdmin,string Void,string loginIn)//  构造方法  
        {
            this.UserId =userid;
            this.LoginName =loginName;
            this.Password =password;
            this.IsAdmin =isAdmin;
            this.Void =Void;
            this.LoginIn =loginIn;
           


        }

        public string UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }


        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Typed as a string rather than a bool, so this class sets no rule for which text marks an
        /// administrator.
        /// </summary>
        public string IsAdmin
        {
            get { return _isAdmin; }
            set { _isAdmin = value; }
        }

        public string Void
        {
            get { return _void; }
            set { _void = value; }
        }

        public string LoginIn
        {
            get { return _loginIn; }
            set { _loginIn = value; }
        }

    }
}
