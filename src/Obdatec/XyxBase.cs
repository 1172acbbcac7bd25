/*
 * Defines the LitJson shapes of the cross-promotion config. Root holds code, message, md5 and
 * data.nativeList. It also defines XyxBase, whose virtual operations by default do nothing, return
 * an empty string or return null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Obdatec
{
	public class Open {
		/// <summary>
		/// LitJson fills these public properties by matching JSON keys to their names.
		/// </summary>
		public string param { get; set; }
		public string type { get; set; }
		public string url { get; set; }
	}

	public class NativeListItem {
		public string img { get; set; }
		public string package { get; set; }
		public string adClick { get; set; }
		public string icon { get; set; }
		public string extraParam { get; set; }
		public string video { get; set; }
		public string title { get; set; }
		public string adShow { get; set; }
		public string size { get; set; }
		public string logo { get; set; }
		public string id { get; set; }
		/// <summary>
		/// A renderType of "icon", in any case, puts the item in XyxManager's adlist group. Any
		/// other value puts it in videolist.
		/// </summary>
		public string renderType { get; set; }
		public Open open { get; set; }
		public string desc { get; set; }
	}

	public class Data {
		/// <summary>
		/// Null when the JSON has no nativeList. XyxManager.reStart treats null like an empty list.
		/// </summary>
		public List<NativeListItem> nativeList { get; set; }
	}

	public class Root {
		public int code { get; set; }
		public Data data { get; set; }
		public string message { get; set; }
		public string md5 { get; set; }
	}


	public abstract class XyxBase 
	{

		public virtual void init()
		{
		}

		public virtual void OpenMiniProgram (string userName, string path)
		{
		}

		public virtual void DownloadApp (string url)
		{
		}
		
		public  virtual string NativeGetConfigString(){
			return "";
		}

		public virtual void Exposure(string linkUrl, string adShowUrl){
		}

		public virtual string GetXyxConfigString(){
			return "";
		}

		public virtual void RequestXyxConfig(string code){
		}

		public virtual void XyxAdClickExposure(bool isClicked,string adId){
		}

		/// <summary>
		/// A null default means no list, which XyxManager.reStart treats as empty.
		/// </summary>
		public virtual List<NativeListItem> LoadRemoteData(){
			return null;
		}



	}
}
