/*
 * Answers social requests on non-Android platforms at once by calling SocialManager's reply
 * handlers with fixed success strings, so callbacks fire synchronously inside the request.
 */
using UnityEngine;


namespace Obdatec
{
	internal class SocialPc : SocialBase
	{
		public override void init()
		{
		}


		public override void Login(int type)
		{
			SocialManager.Instance.LoginCallBack("true");
		}

		public override void GetUserInfo(int type)
		{
			
		    SocialManager.Instance.GetUserInfoCallBack ("{\"openid\":\"test_openid_0001\",\"nickname\":\"TestUser\",\"accesstoken\":\"test_token\"}#true");
		}
	}
}
