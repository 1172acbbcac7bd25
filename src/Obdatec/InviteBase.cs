/*
 * Abstract base listing the invite operations that InviteManager dispatches. Each virtual method
 * does nothing, so a subclass that skips an override ignores that request.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
	public abstract class InviteBase
    {
        public virtual void init()
        {
        }
        public virtual void InviteShare()
        {
        }

        public virtual void InviteVisit()
        {
        }
        public virtual void InviteLogin()
        {
        }
        public virtual void GetInviteInfo()
        {
        }
        /// <summary>
        /// The paging arguments are only forwarded; no override shown here checks them.
        /// </summary>
        public virtual void GetInviteDevoteList(int page,int offset)
        {
        }
        public virtual void GetInviteDrawList(int page, int offset)
        {
        }
        public virtual void InviteADReport(int ecpm)
        {
        }
        public virtual void InviteBindWX(string openid,string accessToken,string nickName,string head)
        {
        }
        /// <summary>
        /// No override shown validates drawType or amount.
        /// </summary>
        public virtual void InviteWithDraw(int drawType,float amount)
        {
        }
        public virtual void InviteGetRankInfo()
        {
        }
        public virtual void InvitePassReport(int level)
        {
        }
    }
}
