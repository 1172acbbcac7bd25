/*
 * Non-Android PvP helper that AssemblyCreate picks by name off Android. Every override is empty,
 * so requests do nothing and no reply is produced from here.
 */
using UnityEngine;
using Obdatec;


namespace Obdatec
{
	internal class PvpPc : PvpBase
	{
		public override void init()
		{
		}

		public override void pvpLogin(string openId,string nickName,string head)
		{
		}
		    
		public override void pvpGameStart(string matchId)
		{		
		}
		    
		public override void pvpReceiveAward(string transId)
		{		
		}

		public override void pvpWithDraw(string awardId)
		{		
		}

		public override void pvpAdReport(int ecpm)
		{		
		}

		public override void pvpWithDrawList(int page, int offset)
		{		
		}
		    
		public override void pvpBindWX(string openid, string nickName, string head){
			
		}
        public override void pvpTicketReport(int ticketNum, int type){
		}
	}
}
