/*
 * Declares the forum's category data access: listing, lookup by name or id, adding and saving
 * categories, and counting a category's messages.
 */
using System.Collections;
using System.Data;
using BBS.Models;

namespace BBS.IDAL
{
	/// <summary>
	/// Category 的数据访问接口
	/// </summary>
	public interface ICategory
	{
		ArrayList GetAllCategory();
		Category GetCategoryByName(string name);
		Category GetCategoryById(string id);
		int AddCategory(string name, string description);
		int SaveCategory(string categroyid, string name, string desc);
		int SaveCategory(string categroyid, string name, string desc, int onlinenum);
		int GetMsgsNum(string categoryid);
	}
}
