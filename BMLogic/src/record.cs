/*
 * Reads and writes loan rows in the bookmanage.borrow table and checks whether a user has an open
 * loan of a given book. SQL text is built by concatenation, with single quotes doubled by Escape,
 * and run through DBServer. GetByPK fills the current instance from the open loan (finished 'N')
 * for a book and user. SaveRecord and DeleteRecord find a row by bookid, usercode and borrowDate,
 * so BorrowDate must hold the text GetByPK produces.
 */
using System;
using QUAVINIX;

namespace BMLogic
{
	public class Record
	{
		private string _bookId;
		private string _usercode;
		private string _borrowDate;
		private string _planReturnDate;
		private string _actReturnDate;
		private string _auditPass;
		private string _auditor;
		private string _finished;

		private DBServer dbop = new DBServer();

		public Record()
		{
	
		}

		public string BookId 
		{
			get{return _bookId;}
			set{_bookId=value;}
		}

		public string UserCode 
		{
			get{return _usercode;}
			set{_usercode=value;}
		}
		public string BorrowDate 
		{
			get{return _borrowDate;}
			set{_borrowDate=value;}
		}
		public string PlanReturnDate 
		{
			get{return _planReturnDate;}
			set{_planReturnDate=value;}
		}
		public string ActReturnDate 
		{
			get{return _actReturnDate;}
			set{_actReturnDate=value;}
		}

		public string AuditPass 
		{
			get{return _auditPass;}
			set{_auditPass=value;}
		}
		public string Auditor 
		{
			get{return _auditor;}
			set{_auditor=value;}
		}

		public string Finished 
		{
			get{return _finished;}
			set{_finished=value;}
		}

		public Record GetByPK(string bookid, string usercode)
		{
			// Both the columns and the arguments are upper-cased, so matching ignores case. A null
			// bookid or usercode throws at ToUpper before any query runs.
			string sql="select * from bookmanage.borrow where upper(bookid) = '"+Escape(bookid.ToUpper())+"' and upper(usercode)='"+Escape(usercode.ToUpper())+"'   and finished='N'";		
			System.Data.OracleClient.OracleDataReader dr = new DBServer().executeDR( sql, SqlCommandType.Text);
			// Only the first matching row is read. Columns are read by position 0 to 7, so they
			// must follow the table's column order, and null columns become "".
			if(dr.Read())
			{
				this.BookId = dr.IsDBNull(0)?"":dr.GetString(0);
				this.UserCode = dr.IsDBNull(1)?"":dr.GetString(1);
				// The invariant "yyyy-MM-dd HH:mm:ss" format matches the to_date mask 'rrrr-mm-dd
				// hh24:mi:ss' used by SaveRecord and DeleteRecord. For example, a borrow at 2:05
				// pm is written with "14:05:00" and parsed back to the same time. The other two
				// dates use the current culture's default format instead.
				this.BorrowDate = dr.IsDBNull(2)?"":dr.GetDateTime(2).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
				this.PlanReturnDate = dr.IsDBNull(3)?"":dr.GetDateTime(3).ToString();
				this.ActReturnDate = dr.IsDBNull(4)?"":dr.GetDateTime(4).ToString();
				this.AuditPass = dr.IsDBNull(5)?"":dr.GetString(5);
				this.Auditor = dr.IsDBNull(6)?"":dr.GetString(6);
				this.Finished = dr.IsDBNull(7)?"":dr.GetString(7);
				dr.Close();
				return this;
			}
			else
			{
				dr.Close();
				return null;
			}
		}

		public int SaveRecord(Record rc)
		{
			// ActReturnDate is placed into the statement as is, without quotes, so its text is
			// read as an SQL expression. Every other value is quoted and escaped.
			string sql="update bookmanage.borrow set actReturnDate = "+rc.ActReturnDate+",auditPass = '"
				+Escape(rc.AuditPass)+"',auditor = '"+Escape(rc.Auditor)+"',finished = '"+Escape(rc.Finished)+"' where bookid='"
				+Escape(rc.BookId)+"' and usercode = '"+Escape(rc.UserCode)+"' and borrowDate = to_date('"+Escape(rc.BorrowDate)+"','rrrr-mm-dd hh24:mi:ss')";
			return dbop.executeSql( sql, SqlCommandType.Text );
		}

		public int NewRecord(Record rc)
		{
			// Only bookid, usercode and Finished='N' are supplied. Every other column takes
			// whatever the table gives it on insert.
			string sql="insert into bookmanage.borrow(bookid,usercode,Finished) values('"
				+Escape(rc.BookId)+"','"+Escape(rc.UserCode)+"','N')";
			return dbop.executeSql( sql, SqlCommandType.Text );
		}

		public int DeleteRecord(Record rc)
		{
			string sql="delete from bookmanage.borrow where bookid='"+Escape(rc.BookId)
				+"' and usercode='"+Escape(rc.UserCode)+"' and borrowDate=to_date('"
				+Escape(rc.BorrowDate)+"','rrrr-mm-dd hh24:mi:ss')";
			return dbop.executeSql( sql, SqlCommandType.Text );
		}

		public bool HasBorrowTheBook(string bookid, string usercode)
		{
			// Counts open loans of the book by the user, ignoring case. One or more gives true.
			string sql = " select count(rownum) from borrow "
				+" where upper(bookid)='"+Escape(bookid.ToUpper())+"' and upper(usercode)= '"
				+Escape(usercode.ToUpper())+"' and Finished='N'";
			Int32 n = Convert.ToInt32(new DBServer().exeScalar( sql, SqlCommandType.Text ));
			if( n>=1 )
				return true;
			else
				return false;
		}

		private static string Escape(string value)
		{
			// Doubling each single quote keeps the value inside its SQL string literal. For
			// example, O'Neil becomes O''Neil. A null value stays null and concatenates as an
			// empty string.
			return value == null ? null : value.Replace("'", "''");
		}

	}
}
