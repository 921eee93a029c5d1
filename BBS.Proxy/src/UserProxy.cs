using System.Data;
using System.Collections;

using BBS.Models;
using BBS.IDAL;
using BBS.DALFactory;

namespace BBS.Proxy
{
	/// <summary>
	/// Static facade over the IUser backend from Factory.Create("User"); nothing is cached, so each
	/// call builds its own backend object.
	/// </summary>
	public class UserProxy
	{
		/// <summary>
		/// 通过登入名获取需要用户的对象数据
		/// </summary>
		/// <param name="loginName">用户的登入名</param>
		/// <returns>获取的用户对象数据</returns>
		public static Users GetUserByName(string loginName)
		{
			// An unmatched login name yields whatever the backend returns; no null check or
			// exception is added here.
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.GetUserByName(loginName);
		}

		/// <summary>
		/// 添加新用户
		/// </summary>
		/// <returns> 1成功execution
		///   0failed execution</returns>
		public static int InsertUser(string loginName, string password, string isAdmin)
		{
			// The password and isAdmin strings reach the backend exactly as given; no hashing,
			// trimming or flag validation happens here.
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.InsertUser(loginName, password, isAdmin);
		}

		/// <summary>
		/// 更新用户信息
		/// </summary>
		/// <returns> 1成功execution
		///   0failed execution</returns>
		public static int UpdateUser(string userId, string password, string isAdmin, string _void, string loginIn)
		{
			// _void and loginIn are passed in the backend's parameter order; swapping them here
			// would go unnoticed since both are strings.
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.UpdateUser(userId, password, isAdmin, _void, loginIn);
		}

		/// <summary>
		/// 删除用户
		/// </summary>
		/// <returns> 1成功execution
		///   0failed execution</returns>
		public static int DeleteUser(string userid)
		{
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.DeleteUser(userid);
		}

		/// <summary>
		/// 返回数据库中整个用户的总数
		/// </summary>
		/// <returns>int wholeUserNum</returns>
		public static int GetAllUserNum()
		{
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.GetAllUserNum();
		}

		/// <summary>
		/// 返回数据库中在线用户数
		/// </summary>
		/// <returns>int onlineUserNum</returns>
		public static int GetOnlineUserNum()
		{
			// Online and total counts come from separate factory calls, so the two numbers may
			// reflect different moments.
			IUser objUser = (IUser)Factory.Create("User");            
			return objUser.GetOnlineUserNum();
		}

		/// <summary>
		/// 返回当前数据库中还存在的用户
		/// </summary>
		/// <returns>当前数据库中还存在的用户</returns>
		public static DataSet GetAllUserDataSet(string tableName)
		{
			// tableName is handed through as given; the backend decides what name the returned
			// DataSet table gets.
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.GetAllUserDataSet(tableName);
		}

		/// <summary>
		/// 返回数据库中的用户列表
		/// </summary>
		/// <returns>包含用户列表的ArrayList</returns>
		public static ArrayList GetAllUser()
		{
			IUser objUser = (IUser)Factory.Create("User");
			return objUser.GetAllUser();			
		}
	}
}
