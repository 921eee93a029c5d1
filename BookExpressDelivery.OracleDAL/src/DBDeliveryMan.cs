/*
 * Reads and saves delivery men in BED.DeliveryMan, mapping six columns by position (code, name,
 * address, telephone, active flag, status flag) into DeliveryManInfo objects. The two list methods
 * return null, not an empty list, when no row qualifies. SaveDeliveryMan checks with GetByCode to
 * choose between an UPDATE and an INSERT, both wrapped in a Begin…END; block.
 */
using System;
using System.Data.OracleClient;
using System.Data;
using System.Collections;
using System.Text;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// DBDeliveryMan 的摘要说明。
	/// </summary>
	public class DBDeliveryMan:BookExpressDelivery.IDAL.IDeliveryMan
	{
		public DBDeliveryMan()
		{
			
		}
		/// <summary>
		/// 获取状态为"Y"（航服集都加脸的快递员信息)
		/// </summary>
		/// <returns>快递员信息集</returns>		
		public ArrayList GetAvailMan()
		{
			ArrayList manList=null;
			//oracle
			string commandText="SELECT * FROM BED.DeliveryMan WHERE upper(Active)='Y' and upper(Status)='Y'";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,null);
			
			//get the return
			string manCode,manName,address,telephone,active,status;
			while(reader.Read())
			{
				manCode=reader.IsDBNull(0)?"":reader.GetString(0);
				manName=reader.IsDBNull(1)?"":reader.GetString(1);
				address=reader.IsDBNull(2)?"":reader.GetString(2);
				telephone=reader.IsDBNull(3)?"":reader.GetString(3);
				active=reader.IsDBNull(4)?"":reader.GetString(4);
				status=reader.IsDBNull(5)?"":reader.GetString(5);

				//get the return DeliveryManInfo object
				BookExpressDelivery.Modules.DeliveryManInfo manInfo=
					new BookExpressDelivery.Modules.DeliveryManInfo(manCode,manName,address,telephone,active,status);
				// The list is created on the first row, so when no man is available the method
				// returns null.
				if(manList==null)
					manList=new ArrayList();
				//add the manInfo to the manList
				manList.Add(manInfo);
			}
			reader.Close();
			return manList;
		}
		/// <summary>
		/// 根据编号获取快递员信息
		/// </summary>
		/// <param name="manCode">快递员编号</param>
		/// <returns>快递员信息</returns>		
		public BookExpressDelivery.Modules.DeliveryManInfo GetByCode(string manCode)
		{
			//Oracle
			OracleParameter manCodeParam=new OracleParameter(":ManCode",OracleType.VarChar,20);
			manCodeParam.Value=manCode;
			// The match ignores case, and the returned code is read from column 0, so it keeps the
			// stored casing.
			string commandText="SELECT * FROM BED.DeliveryMan WHERE lower(ManCode) = lower(:ManCode)";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,manCodeParam);
			
			//get the return
			string manName,address,telephone,active,status;
			if(reader.Read())
			{
				// Column 0 is later read without a NULL check; that is sound because a row with a
				// NULL code cannot satisfy the filter.
				manName=reader.IsDBNull(1)?"":reader.GetString(1);
				address=reader.IsDBNull(2)?"":reader.GetString(2);
				telephone=reader.IsDBNull(3)?"":reader.GetString(3);
				active=reader.IsDBNull(4)?"":reader.GetString(4);
				status=reader.IsDBNull(5)?"":reader.GetString(5);

				//get the return DeliveryManInfo object
				BookExpressDelivery.Modules.DeliveryManInfo manInfo=
					new BookExpressDelivery.Modules.DeliveryManInfo(reader.GetString(0),manName,address,telephone,active,status);
				
				reader.Close();
			
				return manInfo;
			}
			else
			{
				reader.Close();
				return null;
			}
		}
        /// <summary>
		/// 保存送书缮信息
		/// </summary>
		/// <param name="manInfo">送书缮信息</param>
		public void SaveDeliveryMan(BookExpressDelivery.Modules.DeliveryManInfo manInfo)
		{
			if(manInfo==null)
				throw new Exception("The DeliveryManInfo Is Null,Can't Save Null Object!");
			//Oracle
			OracleParameter[] manInfoParams=
				{
					new OracleParameter(":ManCode",OracleType.VarChar,20),
					new OracleParameter(":ManName",OracleType.VarChar,20),
					new OracleParameter(":Address",OracleType.VarChar,20),
					new OracleParameter(":Telephone",OracleType.VarChar,20),
					new OracleParameter(":Active",OracleType.VarChar,20),
					new OracleParameter(":Status",OracleType.VarChar,20)
				};
			// Properties are bound as they are; there is no substitution of "" for null here.
			manInfoParams[0].Value=manInfo.ManCode;
			manInfoParams[1].Value=manInfo.ManName;
			manInfoParams[2].Value=manInfo.Address;
			manInfoParams[3].Value=manInfo.Telephone;
			manInfoParams[4].Value=manInfo.Active;
			manInfoParams[5].Value=manInfo.Status;
				
			//Generate the command
			StringBuilder sb=new StringBuilder("Begin ");
			// A code that already exists (matched ignoring case) leads to an UPDATE that also
			// matches ignoring case and leaves the code column unchanged. Otherwise the INSERT
			// supplies values in column order.
			if(this.GetByCode(manInfo.ManCode)!=null)
			{
				string commandText="UPDATE BED.DeliveryMan SET ManName=:ManName,Address=:Address, Telephone=:Telephone,Active = :Active,Status = :Status\r\n\t\t\t\t\t\t\t\t\t\t WHERE lower(ManCode) = lower(:ManCode);";
				sb.Append(commandText);
			}
			else
			{
				string commandText="INSERT INTO BED.DeliveryMan VALUES(:ManCode,:ManName,:Address,:Telephone,:Active,:Status);";
				sb.Append(commandText);
			}
			sb.Append("END;");
			//Execute the command
			try
			{
				// Errors reach the caller as a plain Exception that carries only the message.
				OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(),CommandType.Text,sb.ToString(),manInfoParams);
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
		}
		/// <summary>
		/// 获取送书缮信息集
		/// </summary>
		/// <returns>送书缮篙</returns>		
		public ArrayList GetAllMan()
		{
			// The list stays null until the first row, so an empty table returns null.
			ArrayList manList=null;
			//oracle
			string commandText="SELECT * FROM BED.DeliveryMan";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,null);
			
			//get the return
			string manCode,manName,address,telephone,active,status;
			while(reader.Read())
			{
				manCode=reader.IsDBNull(0)?"":reader.GetString(0);
				manName=reader.IsDBNull(1)?"":reader.GetString(1);
				address=reader.IsDBNull(2)?"":reader.GetString(2);
				telephone=reader.IsDBNull(3)?"":reader.GetString(3);
				active=reader.IsDBNull(4)?"":reader.GetString(4);
				status=reader.IsDBNull(5)?"":reader.GetString(5);

				//get the return DeliveryManInfo object
				BookExpressDelivery.Modules.DeliveryManInfo manInfo=
					new BookExpressDelivery.Modules.DeliveryManInfo(manCode,manName,address,telephone,active,status);
				if(manList==null)
					manList=new ArrayList();
				//add the manInfo to the manList
				manList.Add(manInfo);
			}
			reader.Close();
			return manList;
		}
	}
}
