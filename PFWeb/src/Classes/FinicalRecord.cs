/*
 * Holds one financial entry (a type code, an amount and a description), and InsertNewItem passes
 * them to the stored procedure pf.saveFinacialRecord, returning the procedure's output value. The
 * add page builds it from the chosen item's TypeCode and the parsed amount, and it treats a return
 * of 1 as success.
 */
using System;
using System.Data;
using System.Data.OracleClient;


/// <summary>
/// FinicalRecord 的摘要说明。
/// </summary>
namespace PFWeb.Classes
{
	public class FinicalRecord
	{
		public FinicalRecord()
		{
		}

		private string _typeCode;
		private decimal _amount;		
		private string _description;

		public string TypeCode 
		{
			get{ return _typeCode; }
			set{ _typeCode = value; }
		}
		
		public decimal Amount
		{
			get{ return _amount; }
			set{ _amount = value; }
		}
		
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}		

		public FinicalRecord(string typecode,decimal amount,string description)
		{
			TypeCode = typecode;			
			Amount = amount;			
			Description = description;
		}

		/// <summary>
		/// 插入财务记录
		/// </summary>
		/// <returns>成功插入标志</returns>
		public int InsertNewItem()
		{
			OracleConnection conn = new OracleConnection(DBHelper.conn);
			OracleCommand cmd = new OracleCommand("pf.saveFinacialRecord",conn);
			OracleParameter var_type = new OracleParameter("var_type",OracleType.VarChar,20);
			var_type.Direction = ParameterDirection.Input;
			var_type.Value = this.TypeCode; 

			OracleParameter var_description = new OracleParameter("var_description",OracleType.VarChar,200);
			var_description.Direction = ParameterDirection.Input;
			var_description.Value = this.Description;

			OracleParameter var_amount = new OracleParameter("var_amount",OracleType.Number);
			var_amount.Direction = ParameterDirection.Input;
			var_amount.Value = this.Amount;

			OracleParameter result = new OracleParameter("result",OracleType.Number);
			result.Direction = ParameterDirection.Output;

			// Parameters go in as type, description, amount, result, so the result sits at index
			// 3, which the return statement below depends on.
			cmd.Parameters.Add (var_type);
			cmd.Parameters.Add (var_description);
			cmd.Parameters.Add (var_amount);
			cmd.Parameters.Add (result);
			cmd.CommandType = CommandType.StoredProcedure;

			try
			{
				// A fresh connection is opened for this call only and is closed in finally whether
				// ExecuteNonQuery succeeds or throws.
				if(conn.State == ConnectionState.Closed)
					conn.Open();
				cmd.ExecuteNonQuery();
				return (Convert.ToInt32(cmd.Parameters[3].Value));
			}
			finally
			{
				if(conn.State == ConnectionState.Open)
					conn.Close();	
			}
			
		}
	}
}
