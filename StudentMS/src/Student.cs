/*
 * Holds one student's profile as plain get/set properties, with no checks on any value.
 * SelectCourse builds one per request from the profile row and reads its properties to fill the
 * form.
 */
using System;

namespace StudentMS
{
	/// <summary>
	/// Student 的摘要说明。
	/// </summary>
	public class Student
	{
		private string _studentCode ;
		private string _loginName;
		private string _password;
		private string _name;
		private string _sex;
		private DateTime _birthdate;
		private string _province;
		private string _grade;
		private string _description;
		private string _void;

		public Student()
		{}

		/// <summary>
		/// Assigns each argument through its property. The parameter _void has the same name as the
		/// field, so it is stored through the Void property and not written to the field directly.
		/// </summary>
		public Student(string studentCode,string loginName,string password,
			string name,string sex,DateTime birthdate,string province,string grade,
			string description,string _void)
		{
			this.StudentCode = studentCode;
			this.LoginName = loginName;
			this.Password = password;
			this.Name = name;
			this.Sex = sex;
			this.BirthDate = birthdate;
			this.Province = province;
			this.Grade = grade;
			this.Description = description;
			this.Void = _void;
		}

		public string StudentCode
		{
			get
			{
				return _studentCode;
			}
			set
			{
				_studentCode = value;
			}
		}
		public string LoginName
		{
			get
			{
				return _loginName;
			}
			set
			{
				_loginName = value;
			}
		}
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		public string Sex
		{
			get
			{
				return _sex;
			}
			set
			{
				_sex = value;
			}
		}
		public DateTime BirthDate
		{
			get
			{
				return _birthdate;
			}
			set
			{
				_birthdate =value;
			}
		}
		public string Province
		{
			get
			{
				return _province;
			}
			set
			{
				_province = value;
			}
		}
		public string Grade
		{
			get
			{
				return _grade;
			}
			set
			{
				_grade = value;
			}
		}
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
		public string Void
		{
			get
			{
				return _void;
			}
			set
			{
				_void = value;
			}
		}
	}
}
