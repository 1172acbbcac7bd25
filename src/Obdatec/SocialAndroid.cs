/*
 * Android social helper that forwards login, user-info and share requests through the
 * AndroidBridge singleton as a method name plus arguments.
 */
using UnityEngine;
using System.Collections.Generic;
using Obdatec;
using Obdatec.Extend;


namespace Obdatec
{
	internal class SocialAndroid : SocialBase
	{
		public override void init()
		{
		}
		
		
		
		public override void Login(int type)
		{
			Singleton<AndroidBridge>.Instance.CallFun("login" , type);
		}
		
	
		public override void GetUserInfo(int type)
		{
			Singleton<AndroidBridge>.Instance.CallFun("getUserInfo", type);
		}



		public override void Share(Dictionary<string, string> attributes)
		{
			Singleton<AndroidBridge>.Instance.CallFun("share" , DicToMap(attributes));
		}

		/// <summary>
		/// Builds a java.util.HashMap by calling put for each entry. Off Android, or for a null
		/// dictionary, it returns null, so share is sent a null map. AndroidJavaObject needs the
		/// Android Java runtime.
		/// </summary>
		private AndroidJavaObject DicToMap(Dictionary<string,string> dictionary)
		{
			if( Application.platform != RuntimePlatform.Android )
			{
				return null;
			}
			if(dictionary == null)
			{
				return null;
			}
			
			AndroidJavaObject HashMapJO = new AndroidJavaObject("java.util.HashMap");
			foreach (var dic in dictionary) { 
				
				// put returns the key's previous value, read here as a string and discarded.
				HashMapJO.Call<string>("put", dic.Key, dic.Value);
			}
			
			return HashMapJO;
		}
		
		
	}
}
