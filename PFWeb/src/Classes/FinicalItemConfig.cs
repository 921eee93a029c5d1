/*
 * Carries a type, an item name and a description for one income or outcome item, and
 * saveItemConfig passes them to the stored procedure pf.save_types, returning the number the
 * procedure writes to its output parameter. The properties are plain pass-throughs to their fields
 * with no checks, so whatever is set, null included, goes to the database as it is.
 */
using System;
using System.Data;
using System.Data.OracleClient;


/// <summary>
/// FinicalItemConfig 的摘要说明。
/// </summary>
namespace PFWeb.Classes
{
	public class FinicalItemConfig
	{	
		private string _type;
		private string _itemName;		
		private string _description;


		public string Type 
		{
			get{ return _type; }
			set{ _type = value; }
		}
		
		public string ItemName
		{
			get{ return _itemName; }
			set{ _itemName = value; }
		}
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}
		
		public FinicalItemConfig()
		{
		}

		public FinicalItemConfig(string type,string itemName,string description)
		{
			Type = type;
			ItemName = itemName;			
			Description = description;			
		}

		/// <summary>
		/// 保存收支类型信息及具体的项目名称信息
		/// </summary>
		/// <returns>完成情况</returns>
		public int saveItemConfig()
		{
			OracleConnection conn = new OracleConnection (DBHelper.conn);
			OracleCommand cmd = new OracleCommand("pf.save_types",conn);

			OracleParameter var_type = new OracleParameter("var_type",OracleType.VarChar,20);
			var_type.Direction = ParameterDirection.Input;
			var_type.Value = this.Type;

			OracleParameter var_itemName = new OracleParameter("var_itemName",OracleType.VarChar,20);
			var_itemName.Direction = ParameterDirection.Input;
			var_itemName.Value = this.ItemName;

			OracleParameter var_description = new OracleParameter("var_description",OracleType.VarChar,200);
			var_description.Direction = ParameterDirection.Input;
			var_description.Value = this.Description;

			OracleParameter result = new OracleParameter("result",OracleType.Number);
			result.Direction = ParameterDirection.Output;

			cmd.Parameters.Add (var_type);
			cmd.Parameters.Add (var_itemName);
			cmd.Parameters.Add (var_description);			
			// The output parameter is added fourth and the return below reads it as Parameters[3],
			// so the order of these Add calls must not change.
			cmd.Parameters.Add (result);
			cmd.CommandType = CommandType.StoredProcedure;

			try
			{
				// The connection was just created and so is closed; the finally block closes it
				// even when the call throws, and the exception still reaches the caller.
				if(conn.State == ConnectionState.Closed)  
					conn.Open(); 
				cmd.ExecuteNonQuery();
				return Convert.ToInt32(cmd.Parameters[3].Value);
			}
			finally
			{  if(conn.State == ConnectionState.Open)  
					conn.Close();  
			}

		}

	}
}
