/*
 * Defines the PvP operations as virtual methods with empty bodies, so a platform subclass
 * overrides only what it needs and PvpManager can call any of them through mInterface.
 */
using UnityEngine;

namespace Obdatec
{
	public abstract class PvpBase 
	{
		public virtual void init()
		{
		}

		public virtual void pvpLogin(string openId,string nickName,string head)
		{
		}

		public virtual void pvpGameStart(string matchId)
		{	
		}

		public virtual void pvpReceiveAward(string transId)
		{	
		}

		public virtual void pvpWithDraw(string awardId)
		{	
		}

		public virtual void pvpAdReport(int ecpm)
		{	
		}

		public virtual void pvpWithDrawList(int page, int offset)
		{
		}
		public virtual void pvpBindWX(string openid, string nickName, string head){
			
		}
	    public virtual void pvpTicketReport(int ticketNum, int type){
			
		}
	}
}
