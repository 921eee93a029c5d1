using System.Data;

using BBS.Models;
using BBS.IDAL;
using BBS.DALFactory;

namespace BBS.Proxy
{
	/// <summary>
	/// 主要用于获取主贴和回帖的内容
	/// </summary>
	public class MessageProxy
	{
		/// <summary>
		/// No state is kept; callers use the static members.
		/// </summary>
		public MessageProxy()	{ }

		/// <summary>
		/// 通过栏目ID返回该栏目下包含的所有贴子
		/// </summary>
		/// <param name="categoryid">用来判断属于哪个栏目</param>
		/// <param name="categoryName">栏目名称</param>
		public static DataSet GetByCategoryId(string categoryid, string categoryName)
		{
			// Each call asks the factory for a fresh IMessage, so a configuration change is seen
			// on the next call; a type not implementing IMessage throws InvalidCastException at
			// this cast.
			IMessage objMessage = (IMessage)Factory.Create("Message");
			return objMessage.GetByCategoryId(categoryid, categoryName);
		}
		
		/// <summary>
		/// 从数据库中检索数据 根据ID
		/// </summary>
		/// <param name="msgId">用来标识帖子编号的</param>
		/// <returns>Message对象数据</returns>
		public static Message GetById(string msgId)
		{
			IMessage objMessage = (IMessage)Factory.Create("Message");            
			return objMessage.GetById(msgId);
		}

		/// <summary>
		/// 往数据库中插入新的帖子
		/// </summary>
		/// <param name="categoryid">插入的帖子所属的目录</param>
		/// <param name="author">帖子的作者</param>
		/// <param name="publishDate">帖子的出现的时间</param>
		/// <param name="title">标题</param>
		/// <param name="content">内容</param>
		/// <param name="rootid">根ID</param>
		/// <returns>当插入成功时返回1 失败时返回 -1</returns>
		public static int NewMessage(string categoryid, string author, string publishDate, 
			                         string title, string content, string rootid)
		{
			// publishDate goes to the backend as a string; no parsing or format check happens
			// here, so the backend must accept whatever format callers send.
			IMessage objMessage = (IMessage)Factory.Create("Message");
			return objMessage.NewMessage(categoryid, author, publishDate, title, content, rootid);
		}

		/// <summary>
		/// 在数据库中保存修改了的帖子内容
		/// </summary>
		/// <param name="msgid">信息ID</param>
		/// <param name="categoryid">目录ID</param>
		/// <param name="author">信息作者</param>
		/// <param name="publishDate">发布日期</param>
		/// <param name="title">标题</param>
		/// <param name="content">内容</param>
		/// <param name="rootid">顶级ID</param>
		/// <returns>1 操作成功
		///          -1 操作失败</returns>
		public static int SaveMessage(string msgid,string categoryid,string author,string publishDate,
									  string title, string content, string rootid, string _void)
		{
			// Every argument, including _void, is passed through unchanged and in the same order;
			// reordering the parameters here would silently swap values in the backend call.
			IMessage objMessage = (IMessage)Factory.Create("Message");
			return objMessage.SaveMessage(msgid, categoryid, author, publishDate, title, content, rootid, _void);
		}
	}
}
