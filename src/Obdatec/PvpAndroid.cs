/*
 * Forwards each PvP request through the AndroidBridge singleton, passing a method name string
 * equal to the C# method name followed by the arguments unchanged. Nothing is returned to the
 * caller here.
 */
using UnityEngine;
using Obdatec;
using Obdatec.Extend;



namespace Obdatec
{
	internal class PvpAndroid : PvpBase
	{
		/// <summary>
		/// Left empty, but AssemblyCreate invokes "init" by reflection with public binding flags,
		/// so it must stay public.
		/// </summary>
		public override void init()
		{
		}

		public override void pvpLogin(string openId,string nickName,string head)
		{
			Singleton<AndroidBridge>.Instance.CallFun ("pvpLogin",openId,nickName,head);
		}
		public override void pvpGameStart(string matchId)
		{		
			Singleton<AndroidBridge>.Instance.CallFun ("pvpGameStart",matchId);
		}

		public override void pvpReceiveAward(string transId)
		{		
			Singleton<AndroidBridge>.Instance.CallFun ("pvpReceiveAward",transId);
		}

		public override void pvpWithDraw(string awardId)
		{		
			Singleton<AndroidBridge>.Instance.CallFun ("pvpWithDraw",awardId);
		}

		public override void pvpAdReport(int ecpm)
		{		
			// ecpm goes out as an int. page and offset in pvpWithDrawList and ticketNum and type
			// in pvpTicketReport are passed the same way.
			Singleton<AndroidBridge>.Instance.CallFun ("pvpAdReport",ecpm);
		}

		public override void pvpWithDrawList(int page, int offset)
		{		
			Singleton<AndroidBridge>.Instance.CallFun ("pvpWithDrawList",page,offset);
		}
		    
		public override void pvpBindWX(string openid, string nickName, string head){
			Singleton<AndroidBridge>.Instance.CallFun ("pvpBindWX",openid,nickName,head);
		}
        public override void pvpTicketReport(int ticketNum, int type){
			Singleton<AndroidBridge>.Instance.CallFun ("pvpTicketReport",ticketNum,type);
		}
		    
	}
}
