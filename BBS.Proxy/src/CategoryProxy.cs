using System.Collections;

using BBS.IDAL;
using BBS.Models;
using BBS.DALFactory;

namespace BBS.Proxy
{
	/// <summary>
	/// Static facade over whichever ICategory backend Factory.Create("Category") yields; every call
	/// asks the factory again, so no backend instance is held between calls and a configuration
	/// change is seen on the next call.
	/// </summary>
	public class CategoryProxy
	{
		/// <summary>
		/// No state is kept; callers use the static members and an instance adds nothing.
		/// </summary>
		public CategoryProxy() { }

		/// <summary>
		/// 获取所有的分类信息
		/// </summary>
		/// <returns>存储所有分类信息的Arraylisy</returns>
		public static ArrayList GetAllCategory()
		{
			// The cast throws InvalidCastException if the configured "Category" type does not
			// implement ICategory, so the failure appears here rather than in the factory.
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.GetAllCategory();
		}
		/// <summary>
		/// 根据分类的名称获取目录的对象数据
		/// </summary>
		/// <param name="name">分类名称</param>
		/// <returns>获取的目录数据</returns>
		public static Category GetCategoryByName(string name)
		{
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.GetCategoryByName(name);
		}

		/// <summary>
		/// 通过分类的Id获取分类的对象数据
		/// </summary>
		/// <param name="id">分类ID</param>
		/// <returns>获取的分类对象数据</returns>
		public static Category GetCategoryById(string id)
		{
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.GetCategoryById(id);
		}

		/// <summary>
		/// 新增加一条分类数据
		/// </summary>
		/// <returns>1代表操作成功
		///          0代表操作失败</returns>
		public static int AddCategory(string name, string description)
		{
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.AddCategory(name, description);
		}

		/// <summary>
		/// 更新分类信息
		/// </summary>
		/// <param name="categroyid">要保存的分类Id</param>
		/// <param name="name">分配名称</param>
		/// <param name="desc">分类描述</param>
		/// <returns>1代表处理成功
		/// 0代表处理失败</returns>
		public static int SaveCategory(string categroyid, string name, string desc)
		{
			// Same as the four-argument overload except onlinenum; which columns each one writes
			// is decided by the backend.
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.SaveCategory(categroyid, name, desc);
		}
		/// <summary>
		/// 更新分类
		/// </summary>
		/// <param name="categroyid">需要更新的栏目ID</param>
		/// <param name="name">更新的栏目名称</param>
		/// <param name="desc">更新的栏目描述</param>
		/// <param name="onlinenum">栏目包含的信息数</param>
		/// <returns>1成功
		/// 0失败</returns>
		public static int SaveCategory(string categroyid, string name, string desc, int onlinenum)
		{
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.SaveCategory(categroyid, name, desc, onlinenum);
		}

		/// <summary>
		/// 统计每个栏目下数据库总共有多少条信息存在
		/// </summary>
		/// <param name="categoryid">栏目ID</param>
		/// <returns>该栏目下总的信息数</returns>
		public static int GetMsgsNum(string categoryid)
		{
			// Returns the backend's count unchanged; zero and unknown ids are not told apart here.
			ICategory objCategory = (ICategory)Factory.Create("Category");
			return objCategory.GetMsgsNum(categoryid);
		}
	}
}
