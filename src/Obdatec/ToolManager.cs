/*
 * Passes device-utility calls straight to the helper that AssemblyCreate chose from the tag
 * "Tool". init falls back to ToolAndroid when none was set.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
	public class ToolManager: MonoSingleton<ToolManager, ToolBase>,SingletonInterface<ToolManager>
	{

		/// 唯一初始化方法 只被调用一次
		public void init()
		{

			if (mInterface == null) {
	
				mInterface = new ToolAndroid (); 
				mInterface.init ();
			}
		}

		public void ShockPhone ()
		{
			mInterface.ShockPhone ();
		} 

		public void ShockPhoneTime (long millseconds)
		{
			mInterface.ShockPhoneTime (millseconds);
		}

		public void ApplicationExit ()
		{
			mInterface.ApplicationExit ();
		}

		public void SetKeyEnable()
		{
			mInterface.SetKeyEnable ();
		}

		public void ShowToast(string str)
		{
			mInterface.ShowToast (str);
		}
	}
}
