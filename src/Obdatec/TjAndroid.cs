/*
 * Android analytics helper. Each event, level, payment and page call is forwarded through the
 * AndroidBridge singleton as a method name plus its arguments. Dictionary attributes are first
 * converted by DicToMap into a java.util.HashMap.
 */
using UnityEngine;
using System.Collections.Generic;
using Obdatec;
using Obdatec.Extend;

namespace Obdatec
{
	internal class TjAndroid : TjBase
	{
		public override void init()
		{
		}
		/// <summary>
		/// All three TJCustomEvent overloads send the same name. Only the extra argument, none, a
		/// label or a map, tells them apart on the receiving side.
		/// </summary>
		public  override void TJCustomEvent(string eventId )
	    {
			Singleton<AndroidBridge>.Instance.CallFun("TJCustomEvent",eventId);
	    }
	    public   override void TJCustomEvent(string eventId, string label)
	    {
			Singleton<AndroidBridge>.Instance.CallFun("TJCustomEvent",eventId,label);
	    }
	    public   override void TJCustomEvent(string eventId, Dictionary<string,string> attributes)
	    {
			// A null attributes dictionary, or running off Android, sends null in place of the
			// map.
			Singleton<AndroidBridge>.Instance.CallFun("TJCustomEvent",eventId,DicToMap(attributes));
	    }
	    public   override void TJEventValue(string eventId, Dictionary<string,string> attributes, int duration)
	    {
			// duration follows the map as an int.
			Singleton<AndroidBridge>.Instance.CallFun("TJEventValue",eventId,DicToMap(attributes),duration);
	    }

		/// <summary>
		/// Calls put once per entry. It returns null off Android, where AndroidJavaObject cannot be
		/// used, or for a null dictionary.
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
				
				HashMapJO.Call<string>("put", dic.Key, dic.Value);
			}
			
			return HashMapJO;
		}

		    
	    /// <summary>
	    /// Level and page calls send lowercase-initial names, e.g. "startLevel", unlike the
	    /// TJ-prefixed ones.
	    /// </summary>
	    public   override void StartLevel(string level)
	    {
			Singleton<AndroidBridge>.Instance.CallFun("startLevel",level);
	    }
	    public   override void FinishLevel(string level, string score)
	    {
			Singleton<AndroidBridge>.Instance.CallFun("finishLevel",level,score);
	    }
	    public  override  void FailLevel(string level, string score)
	    {
			Singleton<AndroidBridge>.Instance.CallFun("failLevel",level,score);
	    }
	    public  override  void TJPay(double money, double coin, int source)
	    {
			// money and coin are passed as double and source as int, in that order.
			Singleton<AndroidBridge>.Instance.CallFun("TJPay",money,coin,source);
	    }
	    public  override  void TJPayAndBuy(double money, string item, int number, double price, int source)
	    {
			// Argument order is money, item, number, price, source.
			Singleton<AndroidBridge>.Instance.CallFun("TJPayAndBuy",money,item,number,price,source);
	    }
		public   override void onPageStart(string sid)
		{
			Singleton<AndroidBridge>.Instance.CallFun("onPageStart",sid);
		}
		public   override void onPageEnd(string sid)
		{
			Singleton<AndroidBridge>.Instance.CallFun("onPageEnd",sid);
		}
		
	}
}
