/*
 * Serializable holder for social account data. JsonUtility reads and writes its public fields by
 * name, so the field names must match the JSON keys.
 */
using UnityEngine;
using System;

namespace Obdatec
{
	[Serializable]
	public class SocialUserInfo
	{
		public   string openid = "";

		public   string accesstoken = "";

		public   string nickname = "";

		public   string headimgUrl = "";

		public string GetOpenId()
		{
			return openid;
		}

		public string GetAccessToken()
		{
			return accesstoken;
		}

		public string GetNickName()
		{
			return nickname;
		}

		public string GetHeadImgUrl()
		{
			return headimgUrl;
		}

		public override string ToString()
		{
			return JsonUtility.ToJson(this);
		}
	}
}
