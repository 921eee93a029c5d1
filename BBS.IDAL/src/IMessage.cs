/*
 * Declares message data access: a category's messages come back as a DataSet, one message by id as
 * a Message, and both writes return an int.
 */
using System.Collections;
using System.Data;
using BBS.Models;

namespace BBS.IDAL
{
	/// <summary>
	/// Message 的数据访问接口
	/// </summary>
	public interface IMessage
	{
		DataSet GetByCategoryId(string categoryid, string categoryName);
		Message GetById(string msgId);
		int NewMessage(string categoryid, string author, string publishDate, string title, string content, string rootid);
		int SaveMessage(string msgid, string categoryid, string author, string publishDate, string title, string content, string rootid, string _void);
	}
}
