/*
 * Singleton front end for invite requests. Each request queues the caller's callback under a fixed
 * action key and then calls the matching InviteBase method on mInterface. init creates
 * InviteAndroid only when mInterface is null and, unlike the other managers, does not call its
 * init. Requests use mInterface with no null check. GetInviteInfoCallBack takes a code#action#desc
 * reply and runs the oldest callback waiting for that action.
 */
using System;
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
    public class InviteManager : Obdatec.Extend.MonoSingleton<InviteManager, InviteBase>, Obdatec.Extend.SingletonInterface<InviteManager>
    {
        public void init()
        {
            if(mInterface == null)
            {
                mInterface = new InviteAndroid();

            }
        }

        //存储回调方法
         private Dictionary<string, Queue<InviteInfoCallback>> dicFunc = new Dictionary<string, Queue<InviteInfoCallback>>();

  
        /// <summary>
        /// result is true only for reply code "0"; action is the key from the reply, and desc is
        /// everything after the second '#'.
        /// </summary>
        public delegate void InviteInfoCallback(bool result, string action , string desc);

        //分享
        public void InviteShare(InviteInfoCallback callFun)
        {
            // Queuing before the platform call means that even a reply delivered during the call
            // finds its callback waiting.
            this.SetInviteInfoCallBack("share", callFun);
            this.mInterface.InviteShare();
        }

        //拜访
        public void InviteVisit(InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("visit", callFun);
            this.mInterface.InviteVisit();
        }

        //登入
        public void InviteLogin(InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("login", callFun);
            this.mInterface.InviteLogin();
        }

        //获取邀请详情
        public void GetInviteInfo(InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("info", callFun);
            this.mInterface.GetInviteInfo();
        }

        //贡献明细
        public void GetInviteDevoteList(int page, int offset, InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("devoteList", callFun);
            this.mInterface.GetInviteDevoteList(page, offset);
        }

        //提现明细
        public void GetInviteDrawList(int page, int offset, InviteInfoCallback callFun)
        {
            // The key "withdrawList" differs from the bridge name getInviteDrawList; the reply has
            // to carry this key to reach the callback.
            this.SetInviteInfoCallBack("withdrawList", callFun);
            this.mInterface.GetInviteDrawList(page, offset);
        }

        //广告上报
        public void InviteADReport(int ecpm, InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("adReport", callFun);
            this.mInterface.InviteADReport(ecpm);
        }

        //绑定微信号
        public void InviteBindWX(string openId, string accessToken, string nickName, string head, InviteInfoCallback callFun)
        {
            // Keys use the default, case-sensitive string comparison, so a reply naming "bindWX"
            // would not match "bindwx".
            this.SetInviteInfoCallBack("bindwx", callFun);
            this.mInterface.InviteBindWX(openId, accessToken, nickName, head);
        }

        //提现
        public void InviteWithDraw(int drawType, float amount, InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("withdraw", callFun);
            this.mInterface.InviteWithDraw(drawType, amount);
        }

        //获取排行榜
        public void InviteGetRankInfo(InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("rank", callFun);
            this.mInterface.InviteGetRankInfo();
        }

        //过关数上报
        public void InvitePassReport(int level, InviteInfoCallback callFun)
        {
            this.SetInviteInfoCallBack("passReport", callFun);
            this.mInterface.InvitePassReport(level);
        }

        //保存回调方法
        public void SetInviteInfoCallBack(string action, InviteInfoCallback callFun)
        {

            // Creates the queue on the first use of an action; queues are never removed
            // afterwards.
            if (!dicFunc.ContainsKey(action))
            {
                dicFunc[action] = new Queue<InviteInfoCallback>();
            }
            dicFunc[action].Enqueue(callFun);
        }


        /// <summary>
        /// Example: "1#rank#busy" runs the oldest "rank" callback with false, "rank", "busy". Split
        /// stops at three parts, so a '#' inside desc is kept.
        /// </summary>
        public void GetInviteInfoCallBack(string result)
        {
            // Drops the reply only while no action has ever been requested, not when existing
            // queues are empty.
            if (dicFunc.Count == 0)
            {
                return;
            }
            // Fewer than two '#' in the reply leaves results with under three entries, and the
            // indexing below throws.
            string[] results = result.Split(new char[] { '#' }, 3);
            string code = results[0];
            string action = results[1];
            string desc = results[2];
            bool flag = false;
            if (code.Equals("0"))
            {
                flag = true;
            }
            // A reply for an action no one requested is ignored.
            if (dicFunc.ContainsKey(action))
            {
                // Dequeue throws InvalidOperationException when this action's queue is already
                // empty.
                var func = dicFunc[action].Dequeue();
                // A null callback is skipped but still uses up its queue slot.
                func?.Invoke(flag, action, desc);
            }
        }
     
    }
}
