/*
 * Declares the social operations with empty virtual bodies. SocialAndroid and SocialPc override
 * the ones they support.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Obdatec
{
	public abstract class SocialBase 
	{
		public virtual void init()
		{
		}

		public virtual void Login(int type)
		{
		}

		public virtual void GetUserInfo(int type)
		{	
		}

		public virtual void Share(Dictionary<string, string> attributes)
		{	
		}




	}
}
