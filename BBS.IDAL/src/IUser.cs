/*
 * Declares user data access: lookup by login name, insert, update and delete returning an int,
 * user counts, and all users as a DataSet or ArrayList.
 */
using System.Collections;
using System.Data;
using BBS.Models;

namespace BBS.IDAL
{
	/// <summary>
	/// User 的数据访问接口
	/// </summary>
	public interface IUser
	{
		Users GetUserByName(string loginName);
		int InsertUser(string loginName, string password, string isAdmin);
		int UpdateUser(string userId, string password, string isAdmin, string _void, string loginIn);
		int DeleteUser(string userid);
		int GetAllUserNum();
		int GetOnlineUserNum();
		DataSet GetAllUserDataSet(string tableName);
		ArrayList GetAllUser();
	}
}
