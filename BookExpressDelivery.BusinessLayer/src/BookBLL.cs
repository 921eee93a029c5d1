/*
 * Forwards book lookups and saves to an IBook fetched from BookDAL.Create on each call, so the
 * class holds no state between calls.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class BookBLL	
	{
		public BookBLL()
		{
		}

		/// <summary>
		/// Returns null for an empty code without touching storage.
		/// </summary>
		public BookInfo GetBookByCode(string bookCode)
		{
			if(bookCode == String.Empty) return null;

			IBook book = BookDAL.Create();
			return book.GetByCode(bookCode);
		}

		public ArrayList GetAllBooks()
		{
			IBook book = BookDAL.Create();
			return book.GetAllBooks();			
		}

		public ArrayList GetBookByTitle(string title)
		{
			// Only an exactly empty title returns null here; a null title is not equal to
			// String.Empty and goes on to the lookup.
			if(title == String.Empty) return null;

			IBook book = BookDAL.Create();
			return book.GetByTitle(title);			
		}

		public void SaveBook(BookInfo cin)
		{
			IBook book = BookDAL.Create();

			try
			{
				book.SaveBook(cin);
			}
			catch(Exception ex)
			{
				// Rethrows as a plain Exception that keeps only the original message, not its type
				// or stack trace.
				throw new Exception(ex.Message);
			}
		}
	}
}
