/*
 * Reads and saves customer accounts, mapping ten columns by position into a CustomerInfo: code,
 * company name, address, phone, email, contact name, user name, password, notes and an admin flag.
 * Both lookups match ignoring case and return null when nothing matches. SaveCustomer replaces
 * null fields with defaults and checks through GetCustomerByCode whether the code exists. It then
 * runs an UPDATE or an INSERT inside a Begin…END; block, on a connection it opens and closes
 * itself.
 */
using System;
using System.Data.OracleClient;
using System.Data;
using System.Text;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// Summary description for DBCustomer.
	/// </summary>
	public class DBCustomer:BookExpressDelivery.IDAL.ICustomer
	{
		public DBCustomer()
		{
			
		}
		/// <summary>
		/// 根据用户编号  获取客户信息
		/// </summary>
		/// <param name="userCode">用户编号</param>
		///<returns>
		/// The CustomerInfo Object founded
		/// </returns>		
		public BookExpressDelivery.Modules.CustomerInfo GetCustomerByCode(string userCode)
		{
			//Oracle
			OracleParameter customerCodeParam=new OracleParameter(":UserCode",OracleType.VarChar,20);//Customer编号
			customerCodeParam.Value=userCode;
			// Lowering both sides lets "c001" find "C001". The returned object takes CustomerCode
			// from column 0, so it keeps the stored casing.
			string commandText="SELECT * FROM BED.Customer WHERE lower(CustomerCode) = lower(:UserCode)";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,customerCodeParam);
			
			//get the return
			string customerCode,companyName,address,phone,email,contactName,userName,password,notes,isAdmin;
			if(reader.Read())
			{
				customerCode=reader.IsDBNull(0)?"":reader.GetString(0);
				companyName=reader.IsDBNull(1)?"":reader.GetString(1);
				address=reader.IsDBNull(2)?"":reader.GetString(2);
				phone=reader.IsDBNull(3)?"":reader.GetString(3);
				email=reader.IsDBNull(4)?"":reader.GetString(4);
				contactName=reader.IsDBNull(5)?"":reader.GetString(5);
				userName=reader.IsDBNull(6)?"":reader.GetString(6);
				password=reader.IsDBNull(7)?"":reader.GetString(7);
				notes=reader.IsDBNull(8)?"":reader.GetString(8);
				// A NULL admin flag reads as "N", the same default SaveCustomer writes.
				isAdmin=reader.IsDBNull(9)?"N":reader.GetString(9);

				//get the return CustomerInfo object
				BookExpressDelivery.Modules.CustomerInfo cinfo=
					new BookExpressDelivery.Modules.CustomerInfo(customerCode,
					companyName,address,phone,email,contactName,userName,password,notes,isAdmin);
				
				reader.Close();
			
				return cinfo;
			}
			else
			{
				reader.Close();
				return null;
			}
		}
		
		/// <summary>
		/// 根据用户名获取客户信息;
		/// </summary>
		/// <param name="userName">用户名</param>
		///<returns>
		/// 客户信息
		/// </returns>		
		public BookExpressDelivery.Modules.CustomerInfo GetCustomerByUserName(string userName)
		{
			//Oracle
			OracleParameter customerNameParam=new OracleParameter(":UserName",OracleType.VarChar,20);//客户用户名
			customerNameParam.Value=userName;
			// If several stored user names differ only by case, only the first row read is used.
			string commandText="Select * From BED.Customer Where lower(UserName) = lower(:UserName)";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,customerNameParam);
			
			//get the return
			string customerCode,companyName,address,phone,email,contactName,password,notes,isAdmin;
			if(reader.Read())
			{
				customerCode=reader.IsDBNull(0)?"":reader.GetString(0);
				companyName=reader.IsDBNull(1)?"":reader.GetString(1);
				address=reader.IsDBNull(2)?"":reader.GetString(2);
				phone=reader.IsDBNull(3)?"":reader.GetString(3);
				email=reader.IsDBNull(4)?"":reader.GetString(4);
				contactName=reader.IsDBNull(5)?"":reader.GetString(5);
				// Column 6 is skipped because the user name comes from the trimmed argument, so
				// the returned UserName keeps the caller's casing.
				password=reader.IsDBNull(7)?"":reader.GetString(7);
				notes=reader.IsDBNull(8)?"":reader.GetString(8);
				isAdmin=reader.IsDBNull(9)?"N":reader.GetString(9);

				//get the return CustomerInfo object
				BookExpressDelivery.Modules.CustomerInfo cinfo=
					new BookExpressDelivery.Modules.CustomerInfo(customerCode,companyName,address,phone,email,contactName,
					userName.Trim(),password,notes,isAdmin);
				
				reader.Close();
			
				return cinfo;
			}
			else
			{
				reader.Close();
				return null;
			}
		}
		/// <summary>
		/// 保存顾客信息;
		/// </summary>
		/// <param name="cinfo">顾客信息</param>
		public void SaveCustomer(BookExpressDelivery.Modules.CustomerInfo cinfo)
		{
			if(cinfo==null)
				throw new Exception("Can't save null Objects!");
			//Oracle
			OracleParameter[] customerParams=
				{
					new OracleParameter(":customerCode",OracleType.VarChar,20),
					new OracleParameter(":companyName",OracleType.VarChar,20),
					new OracleParameter(":address",OracleType.VarChar,20),
					new OracleParameter(":phone",OracleType.VarChar,20),
					new OracleParameter(":email",OracleType.VarChar,20),
					new OracleParameter(":contactName",OracleType.VarChar,20),
					new OracleParameter(":userName",OracleType.VarChar,20),
					new OracleParameter(":password",OracleType.VarChar,20),
					new OracleParameter(":notes",OracleType.VarChar,100),
					new OracleParameter(":isAdmin",OracleType.VarChar,1),
				};
			// Null properties become "" and a null IsAdmin becomes "N", so no column is written as
			// NULL.
			customerParams[0].Value=cinfo.CustomerCode==null?"":cinfo.CustomerCode;
			customerParams[1].Value=cinfo.CompanyName==null?"":cinfo.CompanyName;
			customerParams[2].Value=cinfo.Address==null?"":cinfo.Address;
			customerParams[3].Value=cinfo.Phone==null?"":cinfo.Phone;
			customerParams[4].Value=cinfo.Email==null?"":cinfo.Email;
			customerParams[5].Value=cinfo.ContactName==null?"":cinfo.ContactName;
			customerParams[6].Value=cinfo.UserName==null?"":cinfo.UserName;
			customerParams[7].Value=cinfo.Password==null?"":cinfo.Password;
			customerParams[8].Value=cinfo.Notes==null?"":cinfo.Notes;
			customerParams[9].Value=cinfo.IsAdmin==null?"N":cinfo.IsAdmin;
			//Generate the command
			OracleConnection cnn=new OracleConnection(OraHelper.GetOracleConnection());
			cnn.Open();
			StringBuilder sb=new StringBuilder("Begin ");
			// A code that already exists (matched ignoring case) selects the UPDATE, whose WHERE
			// also ignores case. Otherwise the row is inserted with values in column order.
			if(this.GetCustomerByCode(cinfo.CustomerCode)!=null)
			{
				// Unlike the reads, these statements name Customer without the BED. prefix, so
				// Oracle resolves the name for the connecting user.
				string commandText="UPDATE Customer set CompanyName = :companyName,Address = :address,Phone = :phone,\r\n\t\t\t\t\t\t\t\t\t\t\tEmail = :email, ContactName = :contactName,UserName= :userName,Password =:password,Notes = :notes,IsAdmin=:isAdmin\r\n\t\t\t\t\t\t\t\t\t\t\tWhere lower(CustomerCode) = lower(:customerCode);";
				sb.Append(commandText);
			}
			else
			{
				string commandText="INSERT INTO Customer values(:customerCode,:companyName,:address,:phone,:email,:contactName,:userName,:password,:notes,:isAdmin);";
				sb.Append(commandText);
			}
			sb.Append("END;");	
			//Execute the command
			try
			{
				// Failures surface as a plain Exception with only the original message, and the
				// connection is closed either way.
				OraHelper.ExecuteNonQuery(cnn,CommandType.Text,sb.ToString(),customerParams);
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
			finally
			{
				cnn.Close();
			}
		}
	}
}
