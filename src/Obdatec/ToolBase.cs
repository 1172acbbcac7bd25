/*
 * Device-utility operations as virtual no-ops. ToolPc overrides none, so these calls do nothing
 * off Android.
 */
using UnityEngine;


namespace Obdatec
{
	public abstract class ToolBase 
	{

		public virtual void init()
		{
		}

		public virtual void ShockPhone ()
		{

		}  		
		public virtual void ShockPhoneTime (long millseconds)
		{
			
		}  	

		public virtual void ApplicationExit ()
		{
			
		}  		

		public virtual void SetKeyEnable()
		{
		}

		public virtual void ShowToast(string str)
		{
		}
	}
}
