/*
 * Book is both a book record and its own data access. The query and modify methods build SQL text
 * against bookmanage.book, double single quotes through Escape and run the statement through a new
 * DBServer. ExecuteSql turns reader rows into new Book objects. The constructors assign through
 * the properties, so the Quantity clamp applies to every instance built here.
 */
using System;
using System.Collections;
using QUAVINIX;

namespace BMLogic
{

		/// <summary>
		/// This class encapsulates the book information
		/// </summary>
	public class Book
	{
		private string _bookid;
		private string _name;
		private string _publishHouse;
		private string _author;
		private Int32 _quantity;

		public string BookId 
		{
			get{return _bookid;}
			set{_bookid=value;}
		}

		public string Name 
		{
			get{return _name;}
			set{_name=value;}
		}

		public string PublishHouse 
		{
			get{return _publishHouse;}
			set{_publishHouse=value;}
		}

		public string Author 
		{
			get{return _author;}
			set{_author = value;}
		}

		public Int32 Quantity 
		{
			get{return _quantity;}
			set
			{
				// Zero or negative input is stored as 0. For example, -5 becomes 0 and 7 stays 7.
				if(value>0)
					_quantity = value;
				else
					_quantity = 0;
			}
		}

		public Book()
		{
	
		}

		public Book(string name, string publishHouse, string author, Int32 quantity)
		{
			// A new book starts with an empty id, and AddBook never sends an id to the insert.
			this.BookId = "";
			this.Name = name;
			this.PublishHouse = publishHouse;
			this.Author = author;
			this.Quantity = quantity;
		}

		public Book(string bookid, string name, string publishHouse, string author, Int32 quantity)
		{
			this.BookId = bookid;
			this.Name = name;
			this.PublishHouse = publishHouse;
			this.Author = author;
			this.Quantity = quantity;
		}

		#region Data Query Methods
		public ArrayList GetById( string bookid)
		{
			string sql = " select * from bookmanage.book where bookid = '" + Escape(bookid) + "'" ;
			return ExecuteSql(sql);
		}

		public ArrayList GetByName( string bookName)
		{
			string sql = " select * from bookmanage.book where Name ='" + Escape(bookName) + "'" ;
			return ExecuteSql(sql);
		}

		public ArrayList GetByPublishHouse( string publishHouse )
		{
			// The publisher lookup is case-insensitive because both sides are uppercased, while
			// GetById and GetByName compare exactly. A null argument throws on ToUpper before
			// Escape is reached.
			string sql = "select * from bookmanage.book where upper(publishHouse)='"+Escape(publishHouse.ToUpper())+"'";
			return ExecuteSql(sql);
		}

		public ArrayList GetByAuthor( string author)
		{
			string sql = "select * from bookmanage.book where upper(author)='"+Escape(author.ToUpper())+"'";
			return ExecuteSql(sql);
		}

		public ArrayList GetAll()
		{
			string sql = "select * from bookmanage.book";
			return ExecuteSql(sql);
		}
		#endregion

		#region Data Modify Methods
		public int AddBook(Book bk)
		{
			string nm = bk.Name;
			string pu = bk.PublishHouse;
			string au = bk.Author;
			Int32 qt = bk.Quantity;
 
			// This count checks for a book with the same name, author and publisher, ignoring
			// case. If one exists, for example when adding "DUNE" over a stored "Dune" with the
			// same author and publisher, the method returns -1 and inserts nothing.
			string sql = " select count(rownum) from bookmanage.book where upper(name)='"+Escape(nm.ToUpper())+"' and upper(author)='"+Escape(au.ToUpper())+"' and upper(publishHouse)='"+Escape(pu.ToUpper())+"'";
			DBServer dbop = new DBServer();
			if( Convert.ToInt32(dbop.exeScalar( sql, SqlCommandType.Text ))>0 )
				return -1;
			else
			{
				// The quantity is joined in as a bare number because it is an int. The bookid
				// column is left out of the insert.
				sql = "insert into bookmanage.book (name,publishHouse,author,quantity) values('"+Escape(nm)+"','"+Escape(pu)+"','"+Escape(au)+"',"+qt+")";
				return new DBServer().executeSql( sql, SqlCommandType.Text );
			}
		}

		public int SaveBook(Book bk)
		{
			string bid = bk.BookId;
			string nm = bk.Name;
			string pu = bk.PublishHouse;
			string au = bk.Author;
			Int32 qt = bk.Quantity;

			// Every field is overwritten on the row whose id matches, including a quantity that
			// was clamped to 0.
			string sql = "update bookmanage.book set name= '"+Escape(nm)+"',publishHouse='"+Escape(pu)+"', author='"+Escape(au)+"', quantity= "+qt+" where bookid='"+Escape(bid)+"'";
			DBServer dbop = new DBServer();
			return dbop.executeSql( sql, SqlCommandType.Text);
		}

		public int DeleteBook(Book bk)
		{
			string sql = "delete from bookmanage.book where bookid='"+Escape(bk.BookId)+"'";
			DBServer dbop = new DBServer();
			return dbop.executeSql( sql, SqlCommandType.Text);
		}
		
		#endregion

		#region Internal Methods
		private ArrayList ExecuteSql(string sql)
		{
			ArrayList bks = null;
			DBServer dbop = new DBServer();
			// Columns are read by position from select *, so the table must list id, name,
			// publisher, author and quantity in that order.
			System.Data.OracleClient.OracleDataReader dr = dbop.executeDR(sql,QUAVINIX.SqlCommandType.Text);
			while(dr.Read())
			{
				string id = dr.GetString(0); 
				string nm = dr.GetString(1);  
				string ph = dr.GetString(2); 
				string au = dr.GetString(3); 
				Int32 qt = dr.GetInt32(4);
				// The list is created only when the first row arrives, so a query with no match
				// returns null rather than an empty list.
				if(bks==null)
				{
					bks = new ArrayList();
					bks.Add(new Book(id,nm,ph,au,qt));
				}
				else
					bks.Add(new Book(id,nm,ph,au,qt));
			}
			dr.Close();
			return bks;
		}

		private static string Escape(string value)
		{
			// Single quotes are doubled so the value stays one SQL string literal, for example
			// O'Brien becomes O''Brien. A null passes through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion
	}
}
