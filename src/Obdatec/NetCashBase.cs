/*
 * Abstract base for the NetCash operations that NetCashManager forwards to. Every method is a
 * virtual no-op with no return value, so an implementation overrides only the calls its platform
 * handles. An operation left without an override does nothing, and nothing here dequeues the
 * callback NetCashManager queued for it.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
	public abstract class NetCashBase
	{
        public virtual void init()
        {
        }
        public virtual void NetCashLogin()
        {
           
        }
        /// <summary>
        /// userId and apiToken are only forwarded; no override shown here checks them.
        /// </summary>
        public virtual void NetCashGetUserInfo(string userId, string apiToken)
        {
           
        }

        public virtual void NetCashEnterWallet()
        {
            
        }

        public virtual void NetCashBindWX(string openId, string accesstoken, string nickName, string head)
        {
          
        }

        /// <summary>
        /// isVideo is an int rather than a bool; NetCashManager passes either the caller's value or
        /// 1.
        /// </summary>
        public virtual void NetCashQuickAward(int ecpm, string scene, int isVideo)
        {
           
        }
        /// <summary>
        /// The two withdraw calls take the same drawType and amount pair.
        /// </summary>
        public virtual void NetCashWithdraw(int drawType, float amount)
        {

        }
        public virtual void NetCashLimitWithdraw(int drawType, float amount)
        {

        }

        public virtual void NetCashWXLogin(string openid, string accessToken, string nickName, string head)
        {

        }

        public virtual void NetCashGetPigglyInfo()
        {

        }

        public virtual void NetCashGetPiggly()
        {

        }

        public virtual void NetCashRecordRequire(string requireType)
        {

        }

        public virtual void NetCashWithDrawConfig()
        {

        }

        /// <summary>
        /// Three arguments, unlike the two-argument withdraw calls: a string id, a string user type
        /// and a float amount.
        /// </summary>
        public virtual void NetCashRequireWithDraw(string drawId, string userType, float amount)
        {

        }
    }
}
