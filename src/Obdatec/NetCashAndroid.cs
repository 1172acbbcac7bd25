/*
 * Android implementation of NetCashBase. Every override except the empty init passes its
 * arguments, in declared order, to AndroidBridge.CallFun under a bridge method name and returns
 * nothing. Most bridge names are the method name with a lower-case first letter, but the last
 * three insert "Get", as in netCashGetRecordRequire. NetCashManager queues the caller's callback
 * before each of these calls.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    class NetCashAndroid : NetCashBase
    {

        public override void init()
        {

        }
        public override void NetCashLogin()
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashLogin");
        }
        public override void NetCashGetUserInfo(string userId, string apiToken)
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetUserInfo",userId,apiToken);
        }

        public override void NetCashEnterWallet()
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashEnterWallet");
        }

        public override void NetCashBindWX(string openId, string accessToken, string nickName, string head)
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashBindWX", openId,accessToken,nickName,head);
        }

        public override void NetCashQuickAward(int ecpm, string scene, int isVideo)
        {
            // isVideo is an int flag passed as it is; NetCashManager's obsolete overload always
            // sends 1.
            Singleton<AndroidBridge>.Instance.CallFun("netCashQuickAward", ecpm, scene, isVideo);
        }
        public override void NetCashWithdraw(int drawType, float amount)
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashWithdraw", drawType, amount);
        }

        public override void NetCashLimitWithdraw(int drawType, float amount)
        {
            // Same arguments as NetCashWithdraw, sent under netCashLimitWithdraw.
            Singleton<AndroidBridge>.Instance.CallFun("netCashLimitWithdraw", drawType, amount);
        }
        public override void NetCashWXLogin(string openid, string accessToken, string nickName, string head)
        {
            // Same four strings, in the same order, as NetCashBindWX, but under the bridge name
            // netCashWXLogin.
            Singleton<AndroidBridge>.Instance.CallFun("netCashWXLogin", openid, accessToken, nickName, head);
        }

        public override void NetCashGetPigglyInfo()
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetPigglyInfo");
        }

        public override void NetCashGetPiggly()
        {
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetPiggly");
        }

        public override void NetCashRecordRequire(string requireType)
        {
            // The bridge name carries a "Get" that the C# method name lacks; the string here is
            // what the bridge receives.
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetRecordRequire", requireType);
        }

        public override void NetCashWithDrawConfig()
        {
            // Also renamed with "Get" on the bridge side: netCashGetWithDrawConfig.
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetWithDrawConfig");
        }

        public override void NetCashRequireWithDraw(string drawId, string userType, float amount)
        {
            // Sends drawId and userType as strings and amount as a float, in that order, under
            // netCashGetRequireWithDraw.
            Singleton<AndroidBridge>.Instance.CallFun("netCashGetRequireWithDraw", drawId,userType,amount);
        }
    }
}
