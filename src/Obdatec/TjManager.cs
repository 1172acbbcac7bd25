/*
 * Front for analytics: every public method passes its arguments unchanged to the helper in
 * mInterface. AssemblyCreate builds that helper from the tag "Tj", giving TjAndroid on Android and
 * TjPc elsewhere. Calls go through TjManager.Instance, whose creation path sets the helper before
 * returning.
 */
using UnityEngine;
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
	public class TjManager : MonoSingleton<TjManager, TjBase>, SingletonInterface<TjManager>
	{
		
		/// 唯一初始化方法 只被调用一次
		public void init()
		{

			// Falls back to the Android helper only when mInterface is still null. Otherwise the
			// reflected helper is kept.
			if (mInterface == null) {
	
				mInterface = new TjAndroid ();
				mInterface.init ();
			}
		}
	    /// <summary>
	    /// There is no null check on mInterface here or in the methods below. Each one relies on
	    /// the setup done in Instance.
	    /// </summary>
	    public  void TJCustomEvent(string eventId)
	    {
			mInterface.TJCustomEvent(eventId);
	    }
	    public  void TJCustomEvent(string eventId, string label)
	    {
			mInterface.TJCustomEvent(eventId,label);
	    }
	    public  void TJCustomEvent(string eventId, Dictionary<string,string> attributes)
	    {
			mInterface.TJCustomEvent(eventId,attributes);
	    }
	    public  void TJEventValue(string eventId, Dictionary<string,string> attributes, int duration)
	    {
			mInterface.TJEventValue(eventId,attributes,duration);
	    }
	    public  void StartLevel(string level)
	    {
			mInterface.StartLevel(level);
	    }
	    public  void FinishLevel(string level, string score)
	    {
			mInterface.FinishLevel(level,score);
	    }
	    public  void FailLevel(string level, string score)
	    {
			mInterface.FailLevel(level,score);
	    }
	    public  void TJPay(double money, double coin, int source)
	    {
			mInterface.TJPay(money,coin,source);
	    }
	    public  void TJPayAndBuy(double money, string item, int number, double price, int source)
	    {
			mInterface.TJPayAndBuy(money,item,number,price,source);
	    }

		public  void onPageStart(string sid)
		{
			mInterface.onPageStart(sid);
		}
		public  void onPageEnd(string sid)
		{
			mInterface.onPageEnd(sid);
		}
	}
}
