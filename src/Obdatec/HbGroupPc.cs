/*
 * HbGroupBase subclass whose overrides all do nothing, so calls return at once and nothing here
 * triggers a reply; HbGroupManager.init builds HbGroupAndroid, not this class.
 */
using UnityEngine;

namespace Obdatec
{
    class HbGroupPc : HbGroupBase
    {
        public override void init()
        {


        }
        public override void GetChatList()
        {

        }

        public override void GetWeChatInfo(int numWx)
        {

        }

        public override void GetHbGroupMsg(int queueNum, string sessionId)
        {
            
            
        }

        public override void GetUserSysInfo(string userId)
        {

        }
    }
}
