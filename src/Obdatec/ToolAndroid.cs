/*
 * Android device-utility helper that forwards vibration, exit, key and toast requests to the
 * AndroidBridge singleton by method name.
 */
using UnityEngine;
using Obdatec;
using Obdatec.Extend;

namespace Obdatec
{
	internal class ToolAndroid : ToolBase
	{
		public override void init()
		{
		}
		public override void ShockPhone ()
		{
			Singleton<AndroidBridge>.Instance.CallFun ("shockPhone");
		}	

		public  override void ShockPhoneTime (long millseconds)
		{
			// The duration is passed as a long in milliseconds.
			Singleton<AndroidBridge>.Instance.CallFun ("shockPhoneTime", millseconds);
		}

		public  override void ApplicationExit ()
		{
			Singleton<AndroidBridge>.Instance.CallFun ("applicationExit");
		}

		public override void SetKeyEnable()
		{
			Singleton<AndroidBridge>.Instance.CallFun ("setKeyEnable");
		}

		public  override void ShowToast(string str)
		{
			
			Singleton<AndroidBridge>.Instance.CallFun("showToast",str);
		}
		
	}
}
