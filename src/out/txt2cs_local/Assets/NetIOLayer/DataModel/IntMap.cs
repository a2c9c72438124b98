/*
 * Holds a list of IntKeyValuePair and converts it to and from a LitJson object whose "d" array
 * holds each pair. Before encoding, the list is capped at data_max_len entries. Decoding appends
 * to the existing list, so call ResetMsg first to avoid mixing old and new entries.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
	///<summary>
	/// 便于协议里面动态开启字段开关的辅助类
	///</summary>
	public class IntMap
	{
		/// <summary>
		/// Largest list length VerifyFieldLength accepts.
		/// </summary>
		public static int data_max_len = 100;	
		public System.Collections.Generic.List<IntKeyValuePair> data;  


		public IntMap()
		{
			this.data = new System.Collections.Generic.List<IntKeyValuePair>();
		}
		#region encode and decode
		
		public void EncodeToJson( JsonWriter writer )
		{
			VerifyFieldLength();	// 检查变量域长度合法性
			writer.WriteObjectStart(); 
			// An empty list writes an object without "d".
			if (this.data.Count> 0)
			{
				writer.WritePropertyName("d");
				writer.WriteArrayStart();
				foreach (var obj_data in this.data)
				{
					obj_data.EncodeToJson(writer);
				}
				writer.WriteArrayEnd();
			}
			writer.WriteObjectEnd();
		}
				
		public bool DecodeFromJson( JsonData jsonData )
		{
			if( false == jsonData.IsObject )
				return false;
			if(jsonData.ContainsKey("d"))
			{
				JsonData v_tmp_data = jsonData["d"];

				if(v_tmp_data.IsArray)
				{
					// Appends each element. A non-object element still adds a pair with 0 and 0,
					// because the element's decode result is ignored.
					for(int idx = 0; idx < v_tmp_data.Count; idx++)
					{
						IntKeyValuePair now_data = new IntKeyValuePair();
						now_data.DecodeFromJson(v_tmp_data[idx]);
						this.data.Add(now_data);
					}
				}

			}

			return true;
	
		}

		public string EncodeToString() {
			JsonWriter tmp_writer = new JsonWriter();		
			this.EncodeToJson( tmp_writer );
			return tmp_writer.ToString();
		}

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
			// Appends 100 random pairs to whatever is already in the list.
			for(int i = 0; i < 100; ++i)
			{
				IntKeyValuePair new_data = new IntKeyValuePair();
				new_data.RandFillSelf();
				this.data.Add(new_data);
			}
		}
		public void ResetMsg()
		{
			this.data.Clear();
		}
		
		public void VerifyFieldLength() 
		{
			// An oversized list is logged and trimmed to its first 100 entries, and each remaining
			// pair is then checked.
			if (this.data.Count> data_max_len)
			{
				MyLogger.LogError(ToString() + ".data LengthOverFlow");
				this.data.RemoveRange(100, this.data.Count - 100);
			}
			foreach (var obj_data in this.data)
			{
				obj_data.VerifyFieldLength();
			}
		}
		
		#endregion
	}
}
