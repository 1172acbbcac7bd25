/*
 * Singleton entry point for NetCash requests. Each public method registers the caller's callback
 * under a fixed action key in dicFunc, then calls the matching NetCashBase method on mInterface,
 * which init sets to NetCashAndroid when it is still null. Replies come in as strings to
 * GetNetCashInfoCallBack, which splits out code, action and description and runs the oldest
 * callback queued for that action. Requests for the same action are answered first-in, first-out,
 * and callbacks for different actions never take each other's replies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class NetCashManager : Obdatec.Extend.MonoSingleton<NetCashManager, NetCashBase>, Obdatec.Extend.SingletonInterface<NetCashManager>
    {

        public void init()
        {
            if (mInterface == null)
            {
                mInterface = new NetCashAndroid();
                mInterface.init();
            }
        }


        //记录回调方法
        private Dictionary<string, Queue<NetCashInfoCallback>> dicFunc = new Dictionary<string, Queue<NetCashInfoCallback>>();

        /// <summary>
        /// result is true only when the reply code is exactly "0"; desc is the rest of the reply
        /// after the second '#'.
        /// </summary>
        public delegate void NetCashInfoCallback(bool result, string action, string desc);

        //游客登入
        public void NetCashLogin(NetCashInfoCallback callFun)
        {
            // Queuing before the platform call lets even a reply delivered during the call find
            // its callback.
            this.GetNetCashInfo("guest_login", callFun);
            this.mInterface.NetCashLogin();
        }

        //根据userId,获取账户信息
        public void NetCashGetUserInfo(string userId, string apiToken, NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("get_user", callFun);
            this.mInterface.NetCashGetUserInfo(userId,apiToken);
        }

        //进入钱包
        public void NetCashEnterWallet(NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("wallet", callFun);
            this.mInterface.NetCashEnterWallet();
        }

        //绑定微信账号
        public void NetCashBindWX(string openId,string accessToken,string nickName,string head, NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("bind_wx", callFun);
            this.mInterface.NetCashBindWX(openId,accessToken,nickName,head);
        }

        //奖励加成
        [Obsolete("此方法已过时")]
        public void NetCashQuickAward(int ecpm, string scene, NetCashInfoCallback callFun)
        {
            // Acts as the four-argument overload with isVideo fixed at 1, and shares its
            // "quick_award_common" queue.
            this.GetNetCashInfo("quick_award_common", callFun);
            this.mInterface.NetCashQuickAward(ecpm, scene, 1);
        }

        public void NetCashQuickAward(int ecpm, string scene, int isVideo, NetCashInfoCallback callFun)
        {
            // Both overloads use one key, so their replies go to callers in combined request
            // order.
            this.GetNetCashInfo("quick_award_common", callFun);
            this.mInterface.NetCashQuickAward(ecpm, scene, isVideo);
        }

        //提交提现
        public void NetCashWithdraw(int drawType,float amount, NetCashInfoCallback callFun)
        {
            // "withdraw" and "limit_withdraw" are separate queues, so replies to the two kinds of
            // withdrawal cannot cross.
            this.GetNetCashInfo("withdraw", callFun);
            this.mInterface.NetCashWithdraw(drawType,amount);
        }

        //定额免券提现
        public void NetCashLimitWithdraw(int drawType, float amount, NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("limit_withdraw", callFun);
            this.mInterface.NetCashLimitWithdraw(drawType, amount);
        }

        //存钱罐登入
        public void NetCashWXLogin(string openid, string accessToken, string nickName, string head, NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("wx_login", callFun);
            this.mInterface.NetCashWXLogin(openid,accessToken,nickName,head);
        }

        //获得存钱罐信息
        public void NetCashGetPigglyInfo(NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("piggly", callFun);
            this.mInterface.NetCashGetPigglyInfo();
        }

        //提取存钱罐奖励
        public void NetCashGetPiggly(NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("get_piggly", callFun);
            this.mInterface.NetCashGetPiggly();
        }

        //添加记录
        public void NetCashRecordRequire(string requireType, NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("record_require", callFun);
            this.mInterface.NetCashRecordRequire(requireType);
        }

        //配置信息
        public void NetCashWithDrawConfig(NetCashInfoCallback callFun)
        {
            this.GetNetCashInfo("get_withdraw_config", callFun);
            this.mInterface.NetCashWithDrawConfig();
        }

        //存钱罐
        public void NetCashRequireWithDraw(string drawId, string userType, float amount, NetCashInfoCallback callFun)
        {
            // The key is "require_withdraw" while the bridge name is netCashGetRequireWithDraw;
            // the reply has to carry the key, not the bridge name.
            this.GetNetCashInfo("require_withdraw", callFun);
            this.mInterface.NetCashRequireWithDraw(drawId, userType, amount);
        }

        /// <summary>
        /// Public, so a caller can queue a callback without making a request; such an entry takes
        /// the next reply for that action. Queues are created on first use and never removed.
        /// </summary>
        public void GetNetCashInfo(string action, NetCashInfoCallback callFun)
        {

            if (!dicFunc.ContainsKey(action))
            {
                dicFunc[action] = new Queue<NetCashInfoCallback>();
            }
            dicFunc[action].Enqueue(callFun);
        }

        /// <summary>
        /// Example: "1#withdraw#not enough" gives false, "withdraw", "not enough"; with
        /// "0#piggly#a#b", desc is "a#b" because Split stops at three parts.
        /// </summary>
        public void GetNetCashInfoCallBack(string result)
        {
            // Every reply is logged, including ones dropped below.
            Debug.Log("NetCash result = " + result);
            // Drops the reply only while no action has ever been requested; empty queues do not
            // count as none.
            if (dicFunc.Count == 0)
            {
                return;
            }
            // A reply with fewer than two '#' yields under three parts, and the indexing below
            // throws.
            string[] results = result.Split(new char[] { '#' }, 3);
            string code = results[0];
            string action = results[1];
            string desc = results[2];
            bool flag = false;
            if (code.Equals("0"))
            {
                flag = true;
            }
            // Replies naming an action with no queue are ignored.
            if (dicFunc.ContainsKey(action))
            {
                // Dequeue throws InvalidOperationException if this action's queue is already
                // empty.
                var func = dicFunc[action].Dequeue();
                // A null callback is skipped but still uses up its queue slot.
                func?.Invoke(flag, action, desc);
            }
        }
    }

}
