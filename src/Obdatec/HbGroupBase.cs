/*
 * Abstract base for the group operations that HbGroupManager dispatches to. Every method is a
 * virtual no-op, so a subclass overrides only the calls its platform handles.
 */
using UnityEngine;

namespace Obdatec
{
	public abstract class HbGroupBase
	{
        public virtual void init()
        {
        }
        public virtual void GetChatList()
        {
        }

        public virtual void GetWeChatInfo(int numWX)
        {
        }

        public virtual void GetHbGroupMsg(int queueNum, string sessionId)
        {
        }

        public virtual void GetUserSysInfo(string userId)
        {
        }

    }
}
