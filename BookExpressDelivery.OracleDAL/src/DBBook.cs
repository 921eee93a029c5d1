/*
 * Reads and writes book rows in the BED.BOOK Oracle table, turning each row into a BookInfo and
 * back. Every read runs a SELECT * through OraHelper using the connection string from
 * GetOracleConnection. It then maps columns by position (0 code, 1 title, 2 author, 3 publish
 * date, 4 publish house, 5 price, 6 quantity, 7 notes), so all methods depend on that column
 * order. SaveBook calls GetByCode first to choose between an UPDATE and an INSERT, and wraps the
 * chosen statement in a Begin…END; PL/SQL block.
 */
using System;
using System.Data.OracleClient;
using System.Data;
using System.Collections;
using System.Text;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// DBBook 的摘要说明。
	/// </summary>
	public class DBBook:BookExpressDelivery.IDAL.IBook
	{
		public DBBook()
		{
			
		}
		/// <summary>
		/// Retrieve a specific book by it's Code
		/// </summary>
		/// <param name="bookCode">
		/// With Which to search
		/// </param>
		///<returns>
		/// A specific book info
		/// </returns>		
		public BookExpressDelivery.Modules.BookInfo GetByCode(string bookCode)
		{
			//Oracle
			OracleParameter bookCodeParam=new OracleParameter(":BookCode",OracleType.VarChar,20);
			bookCodeParam.Value=bookCode;
			// Both sides are lowered, so "ab12" finds a row stored as "AB12"; the parameter is
			// declared with size 20.
			string commandText="SELECT * FROM BED.BOOK WHERE lower(BookCode) = lower(:BookCode)";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,bookCodeParam);
			
			//get the return
			string title,author,publishDate,publishHouse,notes;
			float price;
			int quantity;
			// Only the first matching row is used, and with no match the reader is closed and null
			// is returned. Column 0 is never read, so the result carries the caller's bookCode:
			// "ab12" in the example above, not "AB12".
			if(reader.Read())
			{
				// NULL text columns become "" and a NULL price or quantity becomes 0, so callers
				// can't tell NULL from empty or zero.
				title=reader.IsDBNull(1)?"":reader.GetString(1);
				author=reader.IsDBNull(2)?"":reader.GetString(2);
				// The date is turned into text with DateTime.ToString(), so its format follows the
				// current culture.
				publishDate=reader.IsDBNull(3)?"":reader.GetDateTime(3).ToString();
				publishHouse=reader.IsDBNull(4)?"":reader.GetString(4);
				price=reader.IsDBNull(5)?0:reader.GetFloat(5);
				quantity=reader.IsDBNull(6)?0:reader.GetInt32(6);
				notes=reader.IsDBNull(7)?"":reader.GetString(7);
				
				//get the return BookInfo object
				BookExpressDelivery.Modules.BookInfo bookInfo=
					new BookExpressDelivery.Modules.BookInfo(bookCode,title,author,publishDate,publishHouse,price,quantity,notes);
				
				reader.Close();
			
				return bookInfo;
			}
			else
			{
				reader.Close();
				return null;
			}
		}
		/// <summary>
		/// Retrieve all the books info from database.
		/// </summary>
		/// <returns>An ArrayList object whose items are BookInfo objects</returns>		
		public ArrayList GetAllBooks()
		{
			// The list is created up front, so an empty table yields an empty ArrayList rather
			// than null.
			ArrayList bookList=new ArrayList();
			//oracle
			string commandText="SELECT * FROM BED.BOOK";
			// The query takes no parameters, so null is passed for the parameter set.
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,null);
			string bookCode,title,author,publishDate,publishHouse,notes;
			float price;
			int quantity;

			// Unlike GetByCode, column 0 is read here, so each BookInfo carries the code as
			// stored.
			while(reader.Read())
			{
				bookCode=reader.IsDBNull(0)?"":reader.GetString(0);
				title=reader.IsDBNull(1)?"":reader.GetString(1);
				author=reader.IsDBNull(2)?"":reader.GetString(2);
				publishDate=reader.IsDBNull(3)?"":reader.GetDateTime(3).ToString();
				publishHouse=reader.IsDBNull(4)?"":reader.GetString(4);
				price=reader.IsDBNull(5)?0:reader.GetFloat(5);
				quantity=reader.IsDBNull(6)?0:reader.GetInt32(6);
				notes=reader.IsDBNull(7)?"":reader.GetString(7);

				//get the return BookInfo object
				BookExpressDelivery.Modules.BookInfo bookInfo=
					new BookExpressDelivery.Modules.BookInfo(bookCode,title,author,publishDate,publishHouse,price,quantity,notes);
				
				//add the bookInfo to the bookList
				bookList.Add(bookInfo);
			}
			reader.Close();
			return bookList;
		}

		/// <summary>
		/// Retrieve the book info by bookTitle from database.
		/// </summary>
		/// <returns>An ArrayList object which is books with the title.</returns>		
		public ArrayList GetByTitle(string bookTitle)
		{
			ArrayList bookList=new ArrayList();
			//Oracle
			OracleParameter bookTitleParam=new OracleParameter(":BookTitle",OracleType.VarChar,20);
			bookTitleParam.Value=bookTitle;
			// Matches whole titles ignoring case, not substrings. Several books can share a title,
			// so a list is returned, and it is empty when nothing matches.
			string commandText="SELECT * FROM BED.BOOK WHERE lower(Title) = lower(:BookTitle)";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,bookTitleParam);
			
			//get the return
			string bookCode,title,author,publishDate,publishHouse,notes;
			float price;
			int quantity;
			while(reader.Read())
			{
				bookCode=reader.IsDBNull(0)?"":reader.GetString(0);
				title=reader.IsDBNull(1)?"":reader.GetString(1);
				author=reader.IsDBNull(2)?"":reader.GetString(2);
				publishDate=reader.IsDBNull(3)?"":reader.GetDateTime(3).ToString();
				publishHouse=reader.IsDBNull(4)?"":reader.GetString(4);
				price=reader.IsDBNull(5)?0:reader.GetFloat(5);
				quantity=reader.IsDBNull(6)?0:reader.GetInt32(6);
				notes=reader.IsDBNull(7)?"":reader.GetString(7);
				
				//get the return BookInfo object
				BookExpressDelivery.Modules.BookInfo bookInfo=
					new BookExpressDelivery.Modules.BookInfo(bookCode,title,author,publishDate,publishHouse,price,quantity,notes);
				
				//add the bookInfo to the bookList
				bookList.Add(bookInfo);
			}
			
			reader.Close();

			return bookList;
		}
		/// <summary>
		/// 保存图书信;
		/// </summary>
		/// <param name="bookInfo">书堂缮信;</param>
		public void SaveBook(BookExpressDelivery.Modules.BookInfo bookInfo)
		{
			// A null argument is rejected before any database work.
			if(bookInfo==null)
				throw new Exception("The Book Object is null,Can't Save Null object!");
			//Oracle
			OracleParameter[] bookParams=
				{
					new OracleParameter(":bookCode",OracleType.VarChar,20),
					new OracleParameter(":title",OracleType.VarChar,20),
					new OracleParameter(":author",OracleType.VarChar,20),
					new OracleParameter(":publishDate",OracleType.VarChar),
					new OracleParameter(":publishHouse",OracleType.VarChar,20),
					new OracleParameter(":price",OracleType.Float,6),
					new OracleParameter(":quantity",OracleType.Int32,4),
					new OracleParameter(":notes",OracleType.VarChar,20),
				};
			// Null text properties are sent as "", so these columns never receive NULL from here;
			// price and quantity are sent as they are.
			bookParams[0].Value=bookInfo.BookCode==null?"":bookInfo.BookCode;
			bookParams[1].Value=bookInfo.Title==null?"":bookInfo.Title;
			bookParams[2].Value=bookInfo.Author==null?"":bookInfo.Author;
			// PublishDate is sent as text and converted by to_date with the 'rrrr-mm-dd
			// hh24:mi:ss' mask, so it must be a year-month-day hour:minute:second string in that
			// layout.
			bookParams[3].Value=bookInfo.PublishDate;
			bookParams[4].Value=bookInfo.PublishHouse==null?"":bookInfo.PublishHouse;
			bookParams[5].Value=bookInfo.Price;
			bookParams[6].Value=bookInfo.Quantity;
			bookParams[7].Value=bookInfo.Notes==null?"":bookInfo.Notes;
			
			//Generate the command
			StringBuilder sb=new StringBuilder("Begin ");
			// This extra query picks the statement. A code that already exists (matched ignoring
			// case) gives an UPDATE; otherwise the INSERT supplies values in the table's column
			// order.
			if(this.GetByCode(bookInfo.BookCode)!=null)
			{
				string commandText="UPDATE BED.Book SET BookCode=:bookCode,Title=:title, Author=:author,PublishDate = to_date(:publishDate,'rrrr-mm-dd hh24:mi:ss'),\r\n\t\t\t\t\t\t\t\t\t\tPublishHouse=:publishHouse,Price =:price,Quantity =:quantity,Notes = :notes WHERE BookCode = :bookCode;";
				sb.Append(commandText);
			}
			else
			{
				string commandText="INSERT INTO BED.Book VALUES(:bookCode,:title,:author,to_date(:publishDate,'rrrr-mm-dd hh24:mi:ss'),:publishHouse,:price,:quantity,:notes);";
				sb.Append(commandText);
			}
			sb.Append("END;");
			//Execute the command
			try
			{
				// Any failure is rethrown as a plain Exception that keeps only the message, so
				// callers lose the original exception type and stack trace.
				OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(),CommandType.Text,sb.ToString(),bookParams);
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
		}
	}
}
