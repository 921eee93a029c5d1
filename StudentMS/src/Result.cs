namespace StudentMS
{
	// 关于登录返回的结果
	internal enum Result:int
	{
		/// <summary>
		/// These numbers are compared with the integer result the stored procedures return, so both
		/// sides must agree.
		/// </summary>
		SUCCESS = 1,//注册/登录成功
		LOGIN_IN_USE= -1,//Login 账号已存在
		DBERROR = -2,//数据库错误
		INVALID_LOGIN = -3,//invalid logion user
		INVALID_PASSWORD = -4,//invalid password
		USER_NOT_Exist = -5,//user not exist!
		KeyWordNull = -6,//keyword is null
		Fail = -7 //some fail
	}
}
