/*
 * Sends JSON-RPC style requests by HTTP POST and copies the reply's result object into
 * DATAPOOL.root by reflection. A static request builds an id/method/params dictionary. It then
 * runs the request on a VGThread worker when a MonoBehaviour callback is given, or on the caller's
 * thread when none is. The body is encoded by dataLayerCrypting and jsonStreamCrypting, and the
 * reply is decoded in the reverse order. DataMapper, FieldMapper, ArrayMapper and
 * GetValueAsAnyTypes then write the JSON nodes into public fields of IDataPool objects. Retry,
 * error and completion are reported by SendMessage, and only to a callback that implements the
 * matching interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Reflection;
using LitJson;
using UnityEngine;
using VGThreadUtil;

/// <summary>
/// jsonrpcサーバ通信用クラス
/// </summary>
public sealed class jsonrpc_client
{
	/// <summary>
	/// Request envelope with id, method and params. requestimpl encodes it in place, and it is null
	/// on the instance built only for mapping.
	/// </summary>
	private IDictionary<string,object> _param;
	/// <summary>
	/// Null for requests made without a callback, so every raise_callback_* method then does
	/// nothing.
	/// </summary>
	private MonoBehaviour _origcallback;

	/// <summary>
	/// プライベートクラスコンストラクタ
	/// インスタンス生成を封じるが、ローカルメソッドの情報を訪問できるようにするためにコンストラクタは用意しておく
	/// </summary>
	private jsonrpc_client(IDictionary<string,object> param, MonoBehaviour callback)
	{
		_param = param;
		_origcallback= callback;
	}
	private jsonrpc_client(IDictionary<string,object> param)
	{
		_param = param;
		_origcallback= null;
	}

		/// <summary>
		/// Endpoint shared by every request. While it is null, request either reports an error,
		/// throws, or returns silently, depending on the overload and the callback.
		/// </summary>
		public static string jsonrpc_url=null;

		private static int currentnumber = 0;
		private static object sem=new object();

		/// <summary>
		/// Total attempts per request, counting the first one.
		/// </summary>
		public static int retry_count=3;
		
		//_id自体には意味のある値は入っていない。単に連番の接頭語のみ。クライアントスレッド同士で重複しなければいい
		public static int nextnumber
		{
			get
			{
				// Only the increment is locked, so concurrent threads do not lose counter updates.
				lock(sem)
				{
					currentnumber++;
				}
				return currentnumber;
			}
		}
		/// <summary>
		/// Asynchronous form that returns once the worker thread is started. An empty method name
		/// returns without any callback.
		/// </summary>
		public static void request(string server_method_name,object data1, MonoBehaviour callback)
		{
			if(server_method_name==string.Empty)
			{
				return;
			}
			IDictionary<string,object> jsondata = null;
			
			if(jsonrpc_url==null)
			{
				// With no endpoint, a callback implementing the error interface is told at once on
				// the calling thread. Any other callback, including null, gets an exception
				// instead.
				if(callback is IServerResponseErrorCallback)
				{
					callback.SendMessage("OnServerResponseError");
				}
				else
				{
					throw new System.Exception("jsonrpc_url is null");
				}
				return;
			}

			jsondata = new Dictionary<string,object>();
			jsondata.Add("id", nextnumber);
			jsondata.Add("method" , server_method_name);
			jsondata.Add("params"  , data1);
			
			new jsonrpc_client(jsondata ,callback).send();

		}
		/// <summary>
		/// Synchronous form: the HTTP round trip, the retry sleeps and the mapping all run on the
		/// caller's thread. Network failure after the last attempt ends silently, while exceptions
		/// from parsing the reply reach the caller.
		/// </summary>
		public static void request(string server_method_name,object data1)
		{
			if(server_method_name==string.Empty)
			{
				return;
			}
			IDictionary<string,object> jsondata = null;
			
			if(jsonrpc_url==null)
			{
				return;
			}

			jsondata = new Dictionary<string,object>();
			jsondata.Add("id", nextnumber);
			jsondata.Add("method" , server_method_name);
			jsondata.Add("params"  , data1);
			
			new jsonrpc_client(jsondata).requestimpl();

		}
	
		/// <summary>
		/// 非同期向けにスレッドを起こしてリクエストを実行する
		/// </summary>
		public void send()
		{
			// Any exception that escapes requestimpl, such as a reply that fails to parse, is
			// logged and reported as the error callback.
			VGThreadUtil.VGThread.CreateThread(
				() =>
				{
					try
					{
						requestimpl();
					}
					catch(System.Exception ex)
					{
						Debug.LogWarning(ex.ToString());
						raise_callback_error();
					}
				}
				);
		}

		#region impl
		

		private void requestimpl()
		{
			//Client情報暗号化
			dataLayerCrypting.request_encode(ref _param);
			string jsonStr = LitJson.JsonMapper.ToJson(_param);
			jsonStreamCrypting.request_encode(ref jsonStr);
			
			// ContentLength must be the UTF-8 byte count rather than the character count, so it is
			// taken from this array.
			var json = System.Text.Encoding.UTF8.GetBytes(jsonStr);
			int retry = retry_count;
			string rawOutput=null;
			while(true)
			{
				// A new request object is built on every attempt, while the encoded body bytes are
				// reused.
				var http = (System.Net.HttpWebRequest) WebRequest.Create(jsonrpc_url);
				http.Method = "POST";
				http.ContentType  = "application/x-json";
				http.ContentLength = json.Length;

				Stream stream = null;
				// Only the three exception types below are retried. Any other exception leaves
				// requestimpl without a retry and, under send, becomes the error callback.
				try
				{
				var req_stream = http.GetRequestStream();
				req_stream.Write(json, 0, json.Length);
				req_stream.Close();
			
				stream = http.GetResponse().GetResponseStream();
				StreamReader stream_reader = new StreamReader(stream);
								
				rawOutput=stream_reader.ReadToEnd();
				jsonStreamCrypting.response_decode(ref rawOutput);
				stream_reader.Close();
				stream.Close();
				
				// Leaving the loop is the only path to parsing; every failure either retries or
				// returns.
				break;//やりなおし終わり
				}
				catch(System.ObjectDisposedException ex)
				{
						Debug.Log(ex.Message);
						// The pre-decrement counts this failure. With retry_count 3 it goes 2,
						// then 1, then 0, so two retries with 5-second sleeps happen, and the
						// third failure raises the error callback.
						if((--retry)>0)
						{
							raise_callback_retry();
							System.Threading.Thread.Sleep(5000);
						}
						else
						{
							raise_callback_error();
							return;//次の工程に行かずにリクエストから抜ける
						}
				}
				catch(System.NullReferenceException ex)
				{
					Debug.LogError(ex.Message);
					if((--retry)>0)
					{
						raise_callback_retry();
						System.Threading.Thread.Sleep(5000);
					}
					else
					{
						raise_callback_error();
						return;
					}
				}
				catch(System.Net.WebException)
				{
					if((--retry)>0)
					{
						raise_callback_retry();
						System.Threading.Thread.Sleep(5000);
					}
					else
					{
						raise_callback_error();
						return;
					}

				}
				}
				// The reply must parse and contain a result key. That node is merged into
				// DATAPOOL.root, updating matching fields and leaving others untouched.
				JsonData jsondata2 = LitJson.JsonMapper.ToObject(rawOutput);
				dataLayerCrypting.response_decode(ref jsondata2);
				//データにマッピング
				DataMapper(jsondata2["result"] ,DATAPOOL.root);
				
				// Raised even if some fields failed to map, because DataMapper swallows per-field
				// exceptions.
				raise_callback_complete();

		}
		#endregion
		
		#region root
		/// <summary>
		/// Maps reply text that is already held in memory, with neither decoding layer applied and
		/// no callback raised.
		/// </summary>
		public static void loadDataPool(string json_response_str)
		{
			JsonData jsondata = LitJson.JsonMapper.ToObject(json_response_str);
			loadDataPool(jsondata["result"]);
		}
		public static void loadDataPool(IJsonWrapper data)
		{
			//マッピング処理はインスタンスメソッドなのでインスタンスを作って使用する
			new jsonrpc_client(null).DataMapper(data,DATAPOOL.root);
		}
		#endregion
		
		#region callback
		private void raise_callback_complete()
		{
			if(_origcallback is IServerResponseCallback)
			{
				// The SendMessage call is handed to UnityTask.Exec rather than being made directly
				// on the request thread.
				UnityTask.Exec(
				( ) =>
				{
					_origcallback.SendMessage("OnServerResponse");
				}
				);
			}
		}
		
		private void raise_callback_retry()
		{
			if(_origcallback is IServerErrorRetryingCallback)
			{
				UnityTask.Exec(
				()=>
				{
					_origcallback.SendMessage("OnServerErrorRetrying");
				}
				);
			}
		}
		private void raise_callback_error()
		{
			if(_origcallback is IServerResponseErrorCallback)
			{
				UnityTask.Exec(
				 ()=>
				{
					_origcallback.SendMessage("OnServerResponseError");
				}
				);
			}

		}
		#endregion
		#region dataunpack
		/// <summary>
		/// jsonの下位オブジェクトノードをオブジェクトのフィールドにマッピングする
		/// </summary>
		private void DataMapper(IJsonWrapper src, IDataPool dst)
		{
			//サーバのクラスやオブジェクトをクライアントのC#オブジェクトにマッピングする
			
			//配列要素が一つもなければ何もしない
			if(   src.IsArray && src.Count==0 )
			{
				// An empty JSON array leaves dst unchanged.
				return;
			}

			//先頭が*か_のキーはマッピング対象外
			var kw = src.Keys;
			foreach (string key1 in kw)
			{
				if(key1[0]=='*'||key1[0]=='_')
				{
					continue;
				}
				
				IJsonWrapper src_key1_jsondata = src[key1] as IJsonWrapper;
				// Keys are matched to fields by exact, case-sensitive name through GetField, which
				// finds only public fields.
				FieldInfo dst_key1_info = dst.GetType().GetField(key1);
				if( dst_key1_info == null )
				{
					//jsonフィールドを認識できなかったらスキップする
						continue;
				}
				// Exceptions from one field are swallowed so that the remaining keys still map,
				// and that field may be left unchanged or partly updated.
				try
				{
					FieldMapper(dst_key1_info, src_key1_jsondata, dst);
				}
				catch(System.NullReferenceException)
				{
				}
				catch(System.Exception)
				{
				}
			}
			
		 }//DataMapper

		/// <summary>
		/// jsonデータマッピング補助メソッド
		/// </summary>
		private void FieldMapper(FieldInfo dst_key1_info,IJsonWrapper src_key1_jsondata, IDataPool dst)
		{
				// For a nested data-pool object, a JSON integer 0 means null and clears the field.
				// Otherwise the existing object is updated in place, or a new one is created, and
				// then filled recursively.
				if(  dst_key1_info.FieldType.IsArray == false && dst_key1_info.FieldType.GetInterface("IDataPool")!=null )
				{
					if(src_key1_jsondata.IsInt && src_key1_jsondata.GetInt()==0  )
					{
						dst_key1_info.SetValue(dst,null);
						return;
					}
					
					{
						object a = dst_key1_info.GetValue(dst);
						if(a == null)
						{
							// The first constructor returned by reflection is used. It is called
							// with no arguments if it takes none, and otherwise with the single
							// argument -1.
							ConstructorInfo ctor = dst_key1_info.FieldType.GetConstructors()[0];
							object[] ctorparams = (ctor.GetParameters().Length==0) ? new object[]{} : new object[]{-1};

							IDataPool idp = ctor.Invoke(ctorparams) as IDataPool;
							dst_key1_info.SetValue(dst,idp);
						}
					}
					
					DataMapper(src_key1_jsondata, dst_key1_info.GetValue(dst) as IDataPool);
				}
				else if( dst_key1_info.FieldType.IsArray == true && src_key1_jsondata != null)
				{
					System.Array arry =dst_key1_info.GetValue(dst) as System.Array;

					// An existing array is kept only if its length equals the JSON array's. For
					// example, 3 stored objects and 3 elements keep and update those objects,
					// while 4 elements allocate a fresh array of 4.
					if(arry==null || arry.Length != src_key1_jsondata.Count)
					{
						arry = Array.CreateInstance(dst_key1_info.FieldType.GetElementType(),src_key1_jsondata.Count);
					}
					Type src_type = dst_key1_info.FieldType.GetElementType();

					ArrayMapper(arry,src_type, src_key1_jsondata);
					
					dst_key1_info.SetValue(dst,arry);
					return;
				}
				else
				{
					//データマッピング
					dst_key1_info.SetValue(dst,GetValueAsAnyTypes(dst_key1_info.FieldType,src_key1_jsondata));
					return;
				}
		}
		
		private void ArrayMapper(System.Array container,Type element_type, IJsonWrapper src_key1_jsondata)
		{
			for( int cnt = 0; cnt<src_key1_jsondata.Count; cnt++)
			{
				// Elements are read by index through JsonData, so the source must be a JsonData
				// array.
				JsonData array_element = (src_key1_jsondata as JsonData)[cnt] as JsonData;

// Non-primitive value types fall to the throw below, and DataMapper swallows that exception for
// the whole field.
if(element_type.IsPrimitive || element_type == typeof(string))
{
							container.SetValue(GetValueAsAnyTypes(element_type,array_element),cnt);

}
else if(element_type.IsClass == true)
{
                    //既存の要素があれば再利用し、なければインスタンスを生成する
                    IDataPool idp = container.GetValue(cnt) as IDataPool;
					if(idp==null)
					{
						ConstructorInfo ctor = element_type.GetConstructors()[0];
						object[] ctorparams = (ctor.GetParameters().Length==0) ? new object[]{} : new object[]{-1};
						idp =  ctor.Invoke(ctorparams) as IDataPool;
					}
					try
					{
						DataMapper(array_element, idp);
						
					}
					catch(System.Exception ex)
					{
Debug.LogWarning(ex.ToString());
					}
					// The element is stored even when mapping it failed, so a partly filled object
					// takes that slot.
					container.SetValue(idp,cnt);
}
else
{
						throw new System.Exception("unimplemented structure");
}

			}//for: array members			
		}	//ArrayMapper
		
		private object GetValueAsAnyTypes(Type element_type, IJsonWrapper iijsondata)
		{
			// Both a null node and the string "-" produce null.
			if(iijsondata == null)
				return null;
			else if( iijsondata.IsString && iijsondata.GetString() == "-")
				return null;

			if( element_type == typeof(int) ) 
			{
				// Numeric text is accepted, so "42" becomes 42; non-numeric text makes
				// Convert.ToInt32 throw a FormatException.
				if(iijsondata.IsInt==false && iijsondata.IsString)
				{
					return System.Convert.ToInt32(iijsondata.GetString());
				}
				return iijsondata.GetInt();
			}
			else if( element_type == typeof(long))
			{
				// An int-sized number is read with GetInt and numeric text goes through
				// Convert.ToInt64, so only a true long node reaches GetLong.
				if( iijsondata.IsInt == true)
				{
					return iijsondata.GetInt();
				}
				if(iijsondata.IsString == true)
				{
					return System.Convert.ToInt64(iijsondata.GetString());
				}

				return iijsondata.GetLong();
			}
			else if( element_type == typeof(string) || element_type == typeof(String))
			{
				// An int node becomes its decimal text, so 7 gives "7".
				if(iijsondata.IsInt == true)
				{

					return System.Convert.ToString(iijsondata.GetInt());
				}
				
					return iijsondata.GetString();


			}
			else if( element_type == typeof(float) )
			{
				// An int, long or double node is narrowed to float.
				if( iijsondata.IsInt == true )
					return (float)iijsondata.GetInt();
				if( iijsondata.IsLong == true )
					return (float)iijsondata.GetLong();
				return (float)iijsondata.GetDouble();
			}
			else if ( element_type == typeof(double) )
			{
				return iijsondata.GetDouble();
			}
						else if(element_type == typeof(array_string_int))
						{
							array_string_int asi = new array_string_int();
							// An object becomes a string-to-int dictionary in which long values
							// are cast to int and other kinds of value are skipped. A JSON array
							// gives an empty dictionary.
							if(iijsondata.IsArray==false)
							{
                                var e = ((IDictionary)iijsondata).Keys.GetEnumerator();
                                while(e.MoveNext())
                                {
                                    string cs = e.Current as string;
                                    IJsonWrapper jd = ((IDictionary)iijsondata)[cs] as IJsonWrapper;
									if( jd.IsInt == true )
										asi.Add(cs , jd.GetInt());
									else if( jd.IsLong == true )
										asi.Add(cs, (int)jd.GetLong());
                                }
							}
							return asi;
						}
						else if(element_type == typeof(array_int_string))
						{
							array_int_string ais = new array_int_string();
							// Keys are parsed as integers, so {"3":"x"} gives 3 mapped to "x", and
							// a non-numeric key throws.
							if(iijsondata.IsArray==false)  
							{
                                var e = ((IDictionary)iijsondata).Keys.GetEnumerator();
                                while(e.MoveNext())
                                {
                                    string cs = e.Current as string;
								    IJsonWrapper jd = ((IDictionary)iijsondata)[cs] as IJsonWrapper;
									ais.Add( System.Convert.ToInt32(cs) , jd.GetString() );
                                }
							}
							return ais;
						}
						else
								throw new System.Exception("undefined type:"+ element_type.ToString());
						
		}
		#endregion
}

///連想配列型ラッパー<string,int>
public class array_string_int : System.Collections.Generic.Dictionary<string, int>       {};
///連想配列型ラッパー<int,string>
public class array_int_string : System.Collections.Generic.Dictionary<int, string>        {};
