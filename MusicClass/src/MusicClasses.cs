/*
 * Data access for a pop music catalogue stored in Oracle: categories, songs, users, per-user song
 * sort records, and top-ten rankings built from those records. Every method reads the
 * OraConnString app setting and builds its own OracleConnection, so no connection or other state
 * is shared between calls. The entity classes are plain property holders filled from a data
 * reader, while lists come back as a DataSet or DataTable filled by an adapter. Write methods
 * return the affected row count, or -1 when a lookup made before the write finds an existing row.
 * The top-ten queries rank songs by how many Sort rows reference them.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data;

namespace MusicClass
{
	/// <summary>
	/// Category 的摘要说明。
	/// </summary>
	public class Category
	{
		private string _id;
		private string _name;
		public string Id{ set{_id=value;} get{return _id;}}
		public string Name{ set{_name=value;} get{return _name;}}
		public Category()
		{
			
		}
        /// <summary>
        /// Returns every Category row in one DataSet table; the adapter opens and closes the
        /// connection itself around Fill, so no explicit Open or Close is needed.
        /// </summary>
        public static DataSet GetAllCategory()
        {
            DataSet myds=new DataSet ();
            string strSQL="SELECT * FROM PopMusic.Category ";
            OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
            OracleDataAdapter mydap = new OracleDataAdapter(strSQL,myconn);
            mydap.Fill(myds);
            return myds;


        }
        /// <summary>
        /// Matches names case-insensitively by upper-casing both the column and the argument, so
        /// "rock" finds "Rock"; returns null when no row matches, and throws on a null name because
        /// ToUpper is called on it.
        /// </summary>
        public static Category GetByName(string name) 
        {
            string strsql="SELECT * FROM PopMusic.Category WHERE Upper(Name)=:name";
            OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
            OracleCommand mycmd=new OracleCommand(strsql,myconn);
            mycmd.Parameters.AddWithValue("name",name.ToUpper());
            try
            {
                myconn.Open();
                OracleDataReader myreader=mycmd.ExecuteReader();
                if(myreader.Read())
                {
                    Category mycategory=new Category();
                    // Columns are read by position, so this depends on the table's column order
                    // being Id then Name; NULL columns become empty strings rather than null.
                    mycategory.Id=myreader.IsDBNull(0)? "" :myreader.GetString(0);
                    mycategory.Name=myreader.IsDBNull(1)?"":myreader.GetString(1);
                    return mycategory;
                }
                else
                    return null;
            }
            finally
            {
                // The finally block closes the connection whether a row was found, none was found,
                // or the query threw.
                myconn.Close();
            }
            
        }
        /// <summary>
        /// Returns -1 when inserting a name that already exists, and otherwise the number of rows
        /// the INSERT or UPDATE changed, which is 0 for an update whose id matches nothing.
        /// </summary>
        public static int SaveCategoryById(string id,string name)
        {
            string strsql;
            // Only the exact string "&nbsp;" marks a new category; any other id, including null or
            // empty, takes the update path.
            bool isNew=(id=="&nbsp;");
            if(isNew)
            {
                // The duplicate check runs on a separate connection before the insert and only on
                // the insert path, so renaming an existing category to a taken name is not
                // rejected here.
                if(Category.GetByName(name)!=null)
                    return -1;//过滤掉重复添加
                // No Id is supplied, so the insert relies on the database to fill it.
                strsql="INSERT INTO PopMusic.Category(Name) VALUES (:name)";
            }
            else
                strsql="Update PopMusic.Category SET name=:name WHERE id=:id";
            OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
            OracleCommand mycmd=new OracleCommand(strsql,myconn);
            mycmd.Parameters.AddWithValue("name",(object)name??DBNull.Value);
            // The id parameter is bound only for the UPDATE, because the INSERT text has no :id
            // placeholder.
            if(!isNew)
                mycmd.Parameters.AddWithValue("id",(object)id??DBNull.Value);
            try
            {
                myconn.Open();
                return mycmd.ExecuteNonQuery();
            }
            finally
            {
                myconn.Close();
            }
        }
    }

	/// <summary>
	/// Songs 的摘要说明。
	/// </summary>
	public class Songs
	{
		private string _id;
		private string _name;
		private string _singer;
		private string _alblumn;
		private string _pubdate;
		private string _categoryid;
		public string Id{ set{_id=value;} get{return _id;}}
		public string Name{ set{_name=value;} get{return _name;}}
		public string Singer{ set{_singer=value;} get{return _singer;}}
		public string Alblumn{ set{_alblumn=value;} get{return _alblumn;}}
		public string PubDate{set{_pubdate=value;}get{return _pubdate;}}
		public string CategoryId{ set{_categoryid=value;} get{return _categoryid;}}
		
		public Songs()
		{
			
		}
		/// <summary>
		/// Formats PubDate in SQL as year-month-day text, so the DataTable column holds strings
		/// rather than dates.
		/// </summary>
		public static DataTable GetAllSongs()
		{
			DataTable dt=new DataTable();
            string strsql = "SELECT Id,Name,Singer,Alblumn,To_Char(PubDate,'rrrr-mm-dd') PubDate,CategoryId From Songs";
            OracleConnection myconn =new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleDataAdapter myda=new OracleDataAdapter(strsql,myconn);
			myda.Fill(dt);
			return dt;
		}
		/// <summary>
		/// Runs whatever SELECT text the caller passes and returns its rows; the column set depends
		/// entirely on that text.
		/// </summary>
		public static DataTable GetAllSongs(string sql)
		{
			DataTable dt=new DataTable();
			OracleConnection myconn =new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleDataAdapter myda=new OracleDataAdapter(sql,myconn);
			myda.Fill(dt);
			return dt;
		}
		/// <summary>
		/// Returns null when no song has the id; the null return after the finally is reached only
		/// when Read finds no row.
		/// </summary>
		public static Songs GetById(string id) 
		{
			OracleConnection mycon=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleCommand mycmd=new OracleCommand("SELECT * FROM Songs WHERE id=:id" , mycon);
			mycmd.Parameters.AddWithValue("id",(object)id??DBNull.Value);
			try 
			{
				mycon.Open();
				OracleDataReader myreader=mycmd.ExecuteReader();
				if(myreader.Read()) 
				{
					Songs mysong=new Songs();
					// Positional reads assume the column order Id, Name, Singer, Alblumn, PubDate,
					// CategoryId in the Songs table.
					mysong.Id=myreader.IsDBNull(0)?"":myreader.GetString(0);
					mysong.Name=myreader.IsDBNull(1)?"":myreader.GetString(1);
					mysong.Singer=myreader.IsDBNull(2)?"":myreader.GetString(2);
					mysong.Alblumn=myreader.IsDBNull(3)?"":myreader.GetString(3);
                    // Unlike GetAllSongs, PubDate here comes from GetDateTime and is turned into
                    // text with DateTime.ToString, so its format follows the current culture and
                    // includes a time part.
                    mysong.PubDate=myreader.IsDBNull(4)?"":myreader.GetDateTime(4).ToString();
					mysong.CategoryId=myreader.IsDBNull(5)?"":myreader.GetString(5);
					return mysong;
				}
			}
			finally	
			{
				mycon.Close();
			}
			return null;
		}
		/// <summary>
		/// Executes the caller's statement text as-is and returns the affected row count; any
		/// insert, update or delete text is accepted.
		/// </summary>
		public static int SaveSongs(string sql)
		{	
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleCommand mycmd=new OracleCommand(sql,myconn);
			try
			{
				myconn.Open();
				return mycmd.ExecuteNonQuery();

			}
			finally
			{
				myconn.Close();
			}
		}
        
    }

	
	/// <summary>
	/// Sort 的摘要说明。
	/// </summary>
	public class Sort
	{
		private string _songid;
		private string _description;
		private string _submittime;
		private string _userid;
		public string SongId{set{_songid=value;}get{return _songid;}}
		public string Description{set{_description=value;}get{return _description;}}
		public string SubmitTime{set{_submittime=value;}get{return _submittime;}}
		public string UserId{set{_userid=value;}get{return _userid;}}
		public Sort()
		{
		}

		/// <summary>
		/// Allows one sort record per song, per user, per calendar month: returns -1 if one already
		/// exists for the month of submittime, otherwise the insert's row count.
		/// </summary>
		public static int InsertSortRecord(string songid,string description,string submittime,string userid)
		{
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			// submittime must be text in year-month-day hour:minute:second form; it is parsed with
			// to_date and cut back to year-month for comparison with the stored submitDate.
			string strSQL="SELECT COUNT(*) FROM PopMusic.Sort WHERE songid=:songid AND to_char(submitDate,'rrrr-mm')=to_char(to_date("+
			":submittime,'rrrr-mm-dd hh24:mi:ss'),'rrrr-mm') AND userid=:userid";
			OracleCommand mycmd=new OracleCommand(strSQL,myconn);
			mycmd.Parameters.AddWithValue("songid",(object)songid??DBNull.Value);
			mycmd.Parameters.AddWithValue("submittime",(object)submittime??DBNull.Value);
			mycmd.Parameters.AddWithValue("userid",(object)userid??DBNull.Value);
			try
			{
				myconn.Open();
				// ExecuteScalar's COUNT result is turned into text and parsed as an int, so any
				// count of one or more stops the insert.
				if(int.Parse(mycmd.ExecuteScalar().ToString())>=1)
					return -1;
				// The INSERT lists no columns, so its values must follow the table's column order:
				// song id, description, submit date, user id.
				string strsql="INSERT INTO PopMusic.Sort Values(:songid,:description,to_date("
				+":submittime,'rrrr-mm-dd hh24:mi:ss'),:userid)";
				// A second command reuses the still-open connection, so the check and the insert
				// run in one Open/Close span.
				OracleCommand mycmd1=new OracleCommand(strsql,myconn);
				mycmd1.Parameters.AddWithValue("songid",(object)songid??DBNull.Value);
				mycmd1.Parameters.AddWithValue("description",(object)description??DBNull.Value);
				mycmd1.Parameters.AddWithValue("submittime",(object)submittime??DBNull.Value);
				mycmd1.Parameters.AddWithValue("userid",(object)userid??DBNull.Value);
				return mycmd1.ExecuteNonQuery();
			}
			finally
			{
				myconn.Close();
			}
		}
		/// <summary>
		/// Deletes every record of this user and song whose submit date falls in the same year and
		/// month as submittime, and returns how many rows went.
		/// </summary>
		public static int DeleteSortRecord(string songid,string submittime,string userid)
		{
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			// Here submittime is parsed with a date-only format, unlike InsertSortRecord, so
			// callers must pass year-month-day text.
			string strSQL="DELETE FROM PopMusic.Sort WHERE songid=:songid"+
				" AND to_char(submitdate,'rrrr-mm') = to_char(to_date("+
				":submittime,'rrrr-mm-dd'),'rrrr-mm') AND userid=:userid";
			OracleCommand mycmd=new OracleCommand(strSQL,myconn);
			mycmd.Parameters.AddWithValue("songid",(object)songid??DBNull.Value);
			mycmd.Parameters.AddWithValue("submittime",(object)submittime??DBNull.Value);
			mycmd.Parameters.AddWithValue("userid",(object)userid??DBNull.Value);
			try
			{
				myconn.Open();
				return mycmd.ExecuteNonQuery();
			}
			finally
			{
				myconn.Close();
			}
		}
	}
	
	/// <summary>
	/// TopTen 的摘要说明。
	/// </summary>
	public class TopTen
	{
		/// <summary>
		/// Returns at most ten songs of the category whose PubDate falls in the given year, ordered
		/// by their count of Sort rows, with that count added as column num.
		/// </summary>
		public static DataSet GetTopByYear(string year,string categoryid)
		{
			// The inner count groups by songid only, so num is each song's total of Sort rows over
			// all dates; the year filter applies to the song's publish date, and rownum is applied
			// outside the ordered subquery so the ten highest counts are kept.
			string strSQL="SELECT * FROM (SELECT songs.*,t.num "
				+"FROM songs," 
				+"(	SELECT songid,count(to_char(submitdate,'rrrr')) as num" 
				+" from sort group by songid order by count(trunc(submitdate) )  desc ) t"
				+"	    where songs.id = t.songid and to_char(songs.pubdate,'rrrr')=:year"
				+" AND CategoryId=:categoryid ORDER BY t.num desc ) WHERE rownum <= 10";
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleDataAdapter myda=new OracleDataAdapter(strSQL,myconn);
			myda.SelectCommand.Parameters.AddWithValue("year",(object)year??DBNull.Value);
			myda.SelectCommand.Parameters.AddWithValue("categoryid",(object)categoryid??DBNull.Value);
			try
			{
				myconn.Open();
				DataSet myds=new DataSet();
				myda.Fill(myds);
				return myds;
			}
			finally
			{
				myconn.Close();
			}
		}
		/// <summary>
		/// Same ranking as GetTopByYear, but it keeps songs published in the given year and month.
		/// </summary>
		public static DataSet GetTopByMonth(string year,string month,string categoryid)
		{
			// Pads a one-digit month so it matches to_char's two-digit month; month "5" with a
			// year Y becomes the parameter "Y-05". A null month throws here.
			if(month.Length<2)//确定是两位
				month="0" + month;
			string strSQL="SELECT * FROM (SELECT songs.*,t.num "
				+"FROM songs," 
				+"(	SELECT songid,count(to_char(submitdate,'rrrr-mm')) as num" 
				+" from sort group by songid order by count(trunc(submitdate) )  desc ) t"
				+"	    where songs.id = t.songid and to_char(songs.pubdate,'rrrr-mm')=:yearmonth"
				+" AND CategoryId=:categoryid ORDER BY t.num desc ) WHERE rownum <= 10";
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleDataAdapter myda=new OracleDataAdapter(strSQL,myconn);
			myda.SelectCommand.Parameters.AddWithValue("yearmonth",year+"-"+month);
			myda.SelectCommand.Parameters.AddWithValue("categoryid",(object)categoryid??DBNull.Value);
			try
			{
				myconn.Open();
				DataSet myds=new DataSet();
				myda.Fill(myds);
				return myds;
			}
			finally
			{
				myconn.Close();
			}
		}
	}
	/// <summary>
	/// Users 的摘要说明。
	/// </summary>
	public class Users
	{
		private string _id;
		private string _name;
		private string _password;
		private string _isAdmin;
		public string Id{set{_id=value;}get{return _id;}}
		public string Name{set{_name=value;}get{return _name;}}
		public string Password{set{_password=value;}get{return _password;}}
		public string IsAdmin{set{_isAdmin=value;}get{return _isAdmin;}}
		public Users()
		{
			
		}
		/// <summary>
		/// Looks up a user by name case-insensitively and returns null when none matches; AddUser
		/// uses it to detect duplicate names.
		/// </summary>
		public static Users GetUserByName(string name) 
		{
			string strsql="SELECT Id,Name,Password,IsAdmin FROM Users WHERE Upper(Name)=:name";
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleCommand mycmd=new OracleCommand(strsql,myconn);
			mycmd.Parameters.AddWithValue("name",name.ToUpper());
			try
			{
				myconn.Open();
				OracleDataReader myreader=mycmd.ExecuteReader();
				if(myreader.Read())
				{
					Users myuser=new Users();
					myuser.Id=myreader.IsDBNull(0)? "" :myreader.GetString(0);
					myuser.Name=myreader.IsDBNull(1)?"":myreader.GetString(1);
					myuser.Password=myreader.IsDBNull(2)?"":myreader.GetString(2);
					myuser.IsAdmin=myreader.IsDBNull(3)?"":myreader.GetString(3);
					return myuser;
				}
				else
					return null;
			}
			finally
			{
				myconn.Close();
			}
		}
		/// <summary>
		/// Upper-cases both the stored id and the argument, so the id comparison is
		/// case-insensitive; a null id throws at ToUpper.
		/// </summary>
		public static Users GetUserById(string id) 
		{
			string strsql="SELECT Id,Name,Password,IsAdmin FROM Users WHERE Upper(id)=:id";
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleCommand mycmd=new OracleCommand(strsql,myconn);
			mycmd.Parameters.AddWithValue("id",id.ToUpper());
			try
			{
				myconn.Open();
				OracleDataReader myreader=mycmd.ExecuteReader();
				if(myreader.Read())
				{
					Users myuser=new Users();
					myuser.Id=myreader.IsDBNull(0)? "" :myreader.GetString(0);
					myuser.Name=myreader.IsDBNull(1)?"":myreader.GetString(1);
					myuser.Password=myreader.IsDBNull(2)?"":myreader.GetString(2);
					myuser.IsAdmin=myreader.IsDBNull(3)?"":myreader.GetString(3);
					return myuser;
				}
				else
					return null;
			}
			finally
			{
				myconn.Close();
			}
		}
 		/// <summary>
 		/// Returns all users, password column included, as one DataTable filled by the adapter.
 		/// </summary>
 		public static DataTable GetAllUser()
		{
            DataTable dt=new DataTable();
            string strsql="SELECT Id,Name,Password,IsAdmin From Users";
            OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
            OracleDataAdapter myda=new OracleDataAdapter(strsql,myconn);
			myda.Fill(dt);
			return dt;
		}
		/// <summary>
		/// Overwrites Name, Password and IsAdmin for the row whose Id equals user.Id; returns 0
		/// when no row has that Id. Null properties are written as database NULL.
		/// </summary>
		public static int SaveUser(Users user)
		{
			
			string strsql="UPDATE users SET Name=:name, Password=:password"
				+",IsAdmin = :isadmin WHERE Id=:id";
			OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
			OracleCommand mycmd=new OracleCommand(strsql,myconn);
			mycmd.Parameters.AddWithValue("name",(object)user.Name??DBNull.Value);
			mycmd.Parameters.AddWithValue("password",(object)user.Password??DBNull.Value);
			mycmd.Parameters.AddWithValue("isadmin",(object)user.IsAdmin??DBNull.Value);
			mycmd.Parameters.AddWithValue("id",(object)user.Id??DBNull.Value);
			try
			{
				myconn.Open();
				return mycmd.ExecuteNonQuery();
			}
			finally
			{
				myconn.Close();
			}
		}
		/// <summary>
		/// Instance method, unlike the rest of the class; returns -1 if a user with the same name
		/// (ignoring case) exists, otherwise the insert's row count.
		/// </summary>
		public int AddUser(Users user)
		{
			if(Users.GetUserByName(user.Name)!=null)
				return -1;//已经存在该名字的用户
			else
			{
				// Id is not supplied, so the insert relies on the database to fill it.
				string strSQL="INSERT INTO USERS(name,password,isAdmin) Values(:name,:password,:isadmin)";
				OracleConnection myconn=new OracleConnection(ConfigurationSettings.AppSettings["OraConnString"]);
				OracleCommand mycmd=new OracleCommand(strSQL,myconn);
				mycmd.Parameters.AddWithValue("name",(object)user.Name??DBNull.Value);
				mycmd.Parameters.AddWithValue("password",(object)user.Password??DBNull.Value);
				mycmd.Parameters.AddWithValue("isadmin",(object)user.IsAdmin??DBNull.Value);
				try
				{
					myconn.Open();
					return mycmd.ExecuteNonQuery();
				}
				finally
				{
					myconn.Close();
				}
			}
		}
	}
}
