/*
 * Keeps one pending callback per social request kind and hands requests to the platform helper.
 * Login and GetUserInfo store the caller's callback before forwarding. LoginCallBack and
 * GetUserInfoCallBack turn the reply string into a result, invoke the stored callback once, then
 * clear it.
 */
using UnityEngine;
using System.Collections.Generic;
using Obdatec.Extend;


namespace Obdatec
{
	public class SocialManager : MonoSingleton<SocialManager, SocialBase>, SingletonInterface<SocialManager>
	{
		///登陆成功回调
		private System.Action<bool> loginCallFun;

		public delegate void UserInfoCallback(bool result, SocialUserInfo userInfo);

		///用户信息回调
		private UserInfoCallback getUserInfoCallFun;


		/// 唯一初始化方法 只被调用一次
		public void init()
		{

			if (mInterface == null) {
				
				mInterface = new SocialAndroid (); 
			} 
		}
		
		public void Login (int type, System.Action<bool> callFun)
		{
			// Only one login callback is held. A second Login before the reply replaces the first,
			// which is then never called.
			loginCallFun = callFun;
			mInterface.Login (type);
		}

		public void GetUserInfo (int type, UserInfoCallback callFun)
		{
			getUserInfoCallFun = callFun;
			mInterface.GetUserInfo (type);
		}


		public void Share (Dictionary<string, string> attributes)
		{
			mInterface.Share (attributes);
		}
		

		public void LoginCallBack(string result)
		{
			
			// No pending request means the reply is ignored.
			if (loginCallFun == null)
			{ return; }
			bool ret = false;
			// Exact, case-sensitive match: only "true" gives success.
			if (result.Equals ("true")) {
				ret = true;
			} 
			loginCallFun(ret);
			
			loginCallFun = null;
		}

		public void GetUserInfoCallBack(string result)
		{
			if (getUserInfoCallFun == null)
			{ return; }
			Debug.Log ("Social result = "+result);
			
			// A reply like {json}#true is a success. Removing the 5 characters of "#true" leaves
			// the JSON. Any other reply passes false with an empty SocialUserInfo.
			bool isGetUserInfo = result.EndsWith("#true");

			string curResult = isGetUserInfo ? result.Substring(0, result.Length - 5) : null;

			SocialUserInfo userInfo = curResult == null ? new SocialUserInfo() : JsonUtility.FromJson<SocialUserInfo>(curResult);
			//传递结果

			getUserInfoCallFun(isGetUserInfo, userInfo);

			getUserInfoCallFun = null;
		}






	}
}
