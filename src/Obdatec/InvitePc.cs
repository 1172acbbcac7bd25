/*
 * InviteBase subclass in which every method, init included, is overridden with an empty body, so
 * each request returns at once without any platform work. InviteManager.init builds InviteAndroid,
 * never this class.
 */
using UnityEngine;

namespace Obdatec
{
    class InvitePc : InviteBase
    {
        public override void init()
        {

        }
        public override void InviteShare()
        {
            
        }

        public override void InviteVisit()
        {
            
        }

        public override void InviteLogin()
        {
           
        }
        public override void GetInviteInfo()
        {
            
        }

        public override void GetInviteDevoteList(int page, int offset)
        {
            
        }

        public override void GetInviteDrawList(int page, int offset)
        {
            
        }

        public override void InviteADReport(int ecpm)
        {
            
        }

        public override void InviteBindWX(string openid, string accessToken, string nickName, string head)
        {
        }

        public override void InviteWithDraw(int drawType, float amount)
        {
        }

        /// <summary>
        /// Nothing is sent here, so a callback queued for "rank" gets no reply from this call.
        /// </summary>
        public override void InviteGetRankInfo()
        {
        }

        /// <summary>
        /// The level is dropped like every other argument in this class.
        /// </summary>
        public override void InvitePassReport(int level)
        {
        }

    }
}
