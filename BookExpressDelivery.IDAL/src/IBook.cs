/*
 * Declares book data access: one book by code, lists of all books or by title, and saving a
 * BookInfo.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// Book 的数据访问接口。
	/// </summary>
	public interface IBook
	{
		BookInfo GetByCode(string bookCode);
		ArrayList GetAllBooks();
		ArrayList GetByTitle(string bookTitle);
		void SaveBook(BookInfo bookInfo);
	}
}
