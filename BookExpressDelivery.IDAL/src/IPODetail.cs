using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// PODetail 的数据访问接口。
	/// </summary>
	public interface IPODetail
	{
	}
}
