/*
 * NetCashBase subclass whose methods are all overridden with empty bodies, so every request made
 * through it returns at once and nothing triggers a reply. NetCashManager.init creates
 * NetCashAndroid, not this class. A callback that NetCashManager queued for a request sent here
 * gets no reply from it.
 */
using UnityEngine;

namespace Obdatec
{
    class NetCashPc : NetCashBase
    {
        public override void init()
        {


        }
        public override void NetCashLogin()
        {
           
            
        }
        public override void NetCashGetUserInfo(string userId, string apiToken)
        {
           
        }

        public override void NetCashEnterWallet()
        {
          
        }

        public override void NetCashBindWX(string openId, string accessToken, string nickName, string head)
        {
        }

        /// <summary>
        /// isVideo, like every other argument here, is ignored.
        /// </summary>
        public override void NetCashQuickAward(int ecpm, string scene, int isVideo)
        {
            
        }

        /// <summary>
        /// Withdraw requests are dropped here, with no reply for the queued callback.
        /// </summary>
        public override void NetCashWithdraw(int drawType, float amount)
        {

        }

        public override void NetCashLimitWithdraw(int drawType, float amount)
        {

        }

        public override void NetCashWXLogin(string openid, string accessToken, string nickName, string head)
        {

        }

        public override void NetCashGetPigglyInfo()
        {

        }

        public override void NetCashGetPiggly()
        {

        }

        public override void NetCashRecordRequire(string requireType)
        {

        }

        public override void NetCashWithDrawConfig()
        {

        }

        /// <summary>
        /// The three arguments are ignored, as with every other method in this class.
        /// </summary>
        public override void NetCashRequireWithDraw(string drawId, string userType, float amount)
        {

        }
    }
}
