/*
 * Singleton front end for the group requests. Each public request first queues the caller's
 * callback under a fixed action key, then asks the platform object in mInterface to do the work.
 * init builds HbGroupAndroid only when mInterface is still null, and the requests use mInterface
 * with no null check. Replies arrive as one code#action#desc string in GetHbGroupInfoCallBack; the
 * action picks a queue and its oldest callback runs, so requests for the same action are answered
 * first-in, first-out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class HbGroupManager : Obdatec.Extend.MonoSingleton<HbGroupManager, HbGroupBase>, Obdatec.Extend.SingletonInterface<HbGroupManager>
    {
        public void init()
        {
            if(mInterface == null)
            {
                mInterface = new HbGroupAndroid();
                mInterface.init();
            }
        }

        /// <summary>
        /// Action key to the callbacks still waiting for that action's reply, oldest first.
        /// </summary>
        private Dictionary<string, Queue<HbGroupInfoCallback>> dicFunc = new Dictionary<string, Queue<HbGroupInfoCallback>>();

        public delegate void HbGroupInfoCallback(bool result, string action, string desc);

       //获取会话列表
        public void getChatList(HbGroupInfoCallback callFun)
        {
            GetHbGroupInfo("get_session", callFun);
            this.mInterface.GetChatList();
        }
        //获取红包号
        public void getWeChatInfo(int numWx, HbGroupInfoCallback callFun)
        {
            GetHbGroupInfo("get_wx", callFun);
            this.mInterface.GetWeChatInfo(numWx);
        }
        //获取信息下一步
        public void getHbGroupMsg(int queueNum, string sessionId, HbGroupInfoCallback callFun)
        {
            GetHbGroupInfo("send_msg", callFun);
            this.mInterface.GetHbGroupMsg(queueNum, sessionId);
        }
        //获取系统信息
        public void getUserSysInfo(string userId, HbGroupInfoCallback callFun)
        {
            GetHbGroupInfo("sys_message", callFun);
            this.mInterface.GetUserSysInfo(userId);
        }

        /// <summary>
        /// Creates the queue on the first use of an action. Queues are never removed, so later
        /// lookups find an existing, possibly empty, queue.
        /// </summary>
        public void GetHbGroupInfo(string action, HbGroupInfoCallback callFun)
        {

            if (!dicFunc.ContainsKey(action))
            {
                dicFunc[action] = new Queue<HbGroupInfoCallback>();
            }
            dicFunc[action].Enqueue(callFun);
        }

        /// <summary>
        /// Parses a reply such as "0#get_wx#abc": code "0" gives result true, action "get_wx", desc
        /// "abc".
        /// </summary>
        public void GetHbGroupInfoCallBack(string result)
        {
            Debug.Log("HbGroup result = " + result);
            // If no action was ever requested the reply is dropped. Once any queue exists this
            // check no longer applies, even when every queue is empty.
            if (dicFunc.Count == 0)
            {
                return;
            }
            // The limit of three parts keeps any further '#' inside desc. A reply with fewer than
            // two '#' gives fewer than three parts, and the indexing below throws.
            string[] results = result.Split(new char[] { '#' }, 3);
            string code = results[0];
            string action = results[1];
            string desc = results[2];
            bool flag = false;
            // Only the exact code "0" counts as success; any other code, such as "1", gives false.
            if (code.Equals("0"))
            {
                flag = true;
            }
            // A reply whose action was never requested is ignored.
            if (dicFunc.ContainsKey(action))
            {
                // Dequeue on an empty queue throws InvalidOperationException, for example on a
                // second reply to one request.
                var func = dicFunc[action].Dequeue();
                // A null callback is skipped, but it still uses up its place in the queue.
                func?.Invoke(flag, action, desc);
            }
        }
    }

}
