/*
 * Android implementation of the invite operations. Every override other than the empty init
 * forwards to AndroidBridge.CallFun with a lower-camel-case bridge name and the arguments in their
 * declared order, then returns without a value. InviteManager calls these right after queuing a
 * callback, so the reply to that callback, not these methods, completes a request.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    class InviteAndroid : InviteBase
    {

        public override void init()
        {

        }

        public override void InviteShare()
        {
            Singleton<AndroidBridge>.Instance.CallFun("inviteShare");
        }

        public override void InviteVisit()
        {
            Singleton<AndroidBridge>.Instance.CallFun("inviteVisit");
        }

        public override void InviteLogin()
        {
            Singleton<AndroidBridge>.Instance.CallFun("inviteLogin");
        }
        public override void GetInviteInfo()
        {
            Singleton<AndroidBridge>.Instance.CallFun("getInviteInfo");
        }

        public override void GetInviteDevoteList(int page, int offset)
        {
           
            // page and offset are passed through unchanged; no range check is made here.
            Singleton<AndroidBridge>.Instance.CallFun("getInviteDevoteList", page, offset);
        }

        public override void GetInviteDrawList(int page, int offset)
        {
            Singleton<AndroidBridge>.Instance.CallFun("getInviteDrawList",page, offset);
        }

        public override void InviteADReport(int ecpm)
        {
            // ecpm goes out as a plain int with no check.
            Singleton<AndroidBridge>.Instance.CallFun("inviteADReport", ecpm);
        }

        public override void InviteBindWX(string openid, string accessToken, string nickName, string head)
        {
            // The four account strings go out in the order openid, accessToken, nickName, head.
            Singleton<AndroidBridge>.Instance.CallFun("inviteBindWX", openid,accessToken,nickName,head);
        }

        public override void InviteWithDraw(int drawType, float amount)
        {
            // amount is sent as a single-precision float, for example 0.3f, not as a decimal.
            Singleton<AndroidBridge>.Instance.CallFun("inviteWithDraw", drawType, amount);
        }

        public override void InviteGetRankInfo()
        {
            Singleton<AndroidBridge>.Instance.CallFun("inviteGetRankInfo");
        }

        public override void InvitePassReport(int level)
        {
            Singleton<AndroidBridge>.Instance.CallFun("invitePassReport", level);
        }
    }
}
