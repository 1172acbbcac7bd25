/*
 * Android implementation of HbGroupBase. Every override except the empty init passes its
 * arguments, unchanged and in order, to AndroidBridge.CallFun under a lower-camel-case name and
 * returns nothing; HbGroupManager has already queued the caller's callback by then.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    class HbGroupAndroid : HbGroupBase
    {

        public override void init()
        {

        }
        public override void GetChatList()
        {
            Singleton<AndroidBridge>.Instance.CallFun("getChatList");
        }

        public override void GetWeChatInfo(int numWx)
        {
            Singleton<AndroidBridge>.Instance.CallFun("getWeChatInfo", numWx);
        }

        public override void GetHbGroupMsg(int queueNum, string sessionId)
        {
            Singleton<AndroidBridge>.Instance.CallFun("getHbGroupMsg", queueNum,sessionId);
        }

        public override void GetUserSysInfo(string userId)
        {
            Singleton<AndroidBridge>.Instance.CallFun("getUserSysInfo", userId);
        }
    }
}
