/*
 * Matches asynchronous PvP replies to the callers that started them. Each request method queues
 * its callback under a fixed action key such as "login" or "withdraw", then hands the request to
 * the platform helper in mInterface. GetPvpInfoCallBack parses a reply of the form
 * code#action#message. It dequeues the oldest callback for that action and invokes it, so replies
 * for one action are answered in request order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
	public class PvpManager: MonoSingleton<PvpManager, PvpBase>,SingletonInterface<PvpManager>
	{

		///玩家信息回调
		public delegate void PvpInfoCallback(bool result, string action, string desc);

		//玩家数据获取队列
		private Dictionary<string ,Queue<PvpInfoCallback>> dicFunc = new Dictionary<string,Queue<PvpInfoCallback>>();

		/// 唯一初始化方法 只被调用一次
		public void init()
		{

			if (mInterface == null) {

				// Only runs when mInterface is still null after AssemblyCreate, and then always
				// picks the Android helper.
				mInterface = new PvpAndroid(); 
				mInterface.init ();
			}

	
		}

		public void PvpLogin(string openId,string nickName,string head ,PvpInfoCallback callFun){

			// The callback is queued before the request goes out, so a reply delivered during the
			// call still finds it.
			GetPvpInfo ("login", callFun); 
			mInterface.pvpLogin (openId,nickName,head);
		}

		public void PvpGameStart(string matchId,PvpInfoCallback callFun){

			GetPvpInfo ("start", callFun); 
			mInterface.pvpGameStart(matchId);
		}

		public void PvpReceiveAward(string transId,PvpInfoCallback callFun){

			GetPvpInfo ("receiveAward", callFun); 
			mInterface.pvpReceiveAward (transId);
		}

		public void PvpWithDraw(string awardId,PvpInfoCallback callFun){

			GetPvpInfo ("withdraw", callFun); 
			mInterface.pvpWithDraw(awardId);
		}

		public void PvpAdReport(int ecpm,PvpInfoCallback callFun){

			GetPvpInfo ("adReport", callFun); 
			mInterface.pvpAdReport(ecpm);
		}

		public void PvpWithDrawList(int page, int offset,PvpInfoCallback callFun){

			GetPvpInfo ("withdrawList", callFun); 
			mInterface.pvpWithDrawList(page,offset);
		}

		public void PvpBindWX(string openid, string nickName, string head,PvpInfoCallback callFun){
			GetPvpInfo ("bindwx", callFun); 
			mInterface.pvpBindWX (openid, nickName, head);
		}

		public void PvpTicketReport(int ticketNum, int type,PvpInfoCallback callFun){
			GetPvpInfo ("ticketReport", callFun); 
			mInterface.pvpTicketReport (ticketNum, type);
		}


		public void GetPvpInfo(string action , PvpInfoCallback callFun)
		{
			if (!dicFunc.ContainsKey (action)) {
				dicFunc [action] = new Queue<PvpInfoCallback> ();
			}

			// A null callFun is queued too. It keeps its slot so later replies pair with the right
			// requests, and it is skipped when dequeued.
			dicFunc [action].Enqueue (callFun); 
		}

		/// pvp统一返回处理接口
		public void GetPvpInfoCallBack(string result)
		{	
			Debug.Log ("Pvp result = "+result);

			// Nothing has ever been queued, so the reply is ignored before parsing.
			if (dicFunc.Count == 0) {
				return;
			}
			// A limit of 3 keeps any further '#' inside the message, e.g. "0#login#a#b" gives code
			// "0", action "login" and msg "a#b". A reply with fewer than two '#' leaves s too
			// short and the indexing below throws.
			string[] s = result.Split (new char[]{ '#' }, 3);
			string code = s [0];
			string action = s [1];
			string msg = s [2];

			bool isRet = false;

			// Only code "0" counts as success. Any other code reaches the callback as false.
			if (code.Equals ("0")) {
				isRet = true;
			} 

			// A reply for an action never queued is dropped. If the queue exists but is empty,
			// Queue.Dequeue throws InvalidOperationException.
			if (dicFunc.ContainsKey (action)) {
				var t = dicFunc [action].Dequeue ();
				if (t != null) {
					t.Invoke (isRet, action, msg);
				}
			}
	
		}




	}
}
