/*
 * Holds one integer key/value pair and converts it to and from a LitJson object, writing the key
 * as "i" and the value as "n". Zero fields are left out of the output.
 */
using System;
using LitJson;

namespace NetIOLayer
{
	///<summary>
	/// 便于协议里面动态开启字段开关的辅助类
	///</summary>
	public class IntKeyValuePair
	{
		public int key ;  

		public int value ;  


		public IntKeyValuePair()
		{
			this.key = 0;
			this.value = 0;
		}
		#region encode and decode
		
		public void EncodeToJson( JsonWriter writer )
		{
			VerifyFieldLength();	// 检查变量域长度合法性
			writer.WriteObjectStart(); 
			// A zero field is not written, so decoding restores it only because a new object
			// starts at zero.
			if (this.key!= 0)
			{
				writer.WritePropertyName("i");
				writer.Write(this.key);
			}
			if (this.value!= 0)
			{
				writer.WritePropertyName("n");
				writer.Write(this.value);
			}
			writer.WriteObjectEnd();
		}
				
		public bool DecodeFromJson( JsonData jsonData )
		{
			// Only a non-object fails. Missing or non-integer fields leave the current values and
			// still return true.
			if( false == jsonData.IsObject )
				return false;
			if(jsonData.ContainsKey("i"))
			{
				JsonData v_tmp_key = jsonData["i"];

				if(v_tmp_key.IsInt)
				{
					this.key = (int)v_tmp_key;
				}

			}
			if(jsonData.ContainsKey("n"))
			{
				JsonData v_tmp_value = jsonData["n"];

				if(v_tmp_value.IsInt)
				{
					this.value = (int)v_tmp_value;
				}

			}

			return true;
	
		}

		public string EncodeToString() {
			JsonWriter tmp_writer = new JsonWriter();		
			this.EncodeToJson( tmp_writer );
			return tmp_writer.ToString();
		}

		/// <summary>
		/// Parse errors are logged and reported as false.
		/// </summary>
		public bool DecodeFromString( string msg) {
			try
			{
				JsonData jsonData = JsonMapper.ToObject( msg );
				return this.DecodeFromJson(jsonData);
			}
			catch(Exception ex)
			{
				MyLogger.LogError(ex.ToString());
			}

			return false;
		}
		
		#endregion
		#region 工具函数
		
		public void RandFillSelf()
		{
			this.key = ProtocolHelper.GetRandNumber();
			this.value = ProtocolHelper.GetRandNumber();
		}
		public void ResetMsg()
		{
			this.key = 0;
			this.value = 0;
		}
		
		/// <summary>
		/// There is nothing to check for two ints, but IntMap calls it for every pair.
		/// </summary>
		public void VerifyFieldLength() 
		{
		}
		
		#endregion
	}
}
