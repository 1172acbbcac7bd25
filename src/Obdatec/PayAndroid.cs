/*
 * Android implementation of PayBase. Void operations go to AndroidBridge.CallFun, and query
 * operations use the generic CallFun<T>, so the bridge's return value comes straight back as an
 * int, bool, string or int array. The five OrderPay overloads all use the single bridge name
 * "orderPay" and differ only in the arguments sent, so the receiving side can tell them apart only
 * by argument count and types. The last two methods use CallActivityFun rather than CallFun.
 */
using Obdatec.Extend;

namespace Obdatec
{
    class PayAndroid : PayBase
    {
        public override void init()
        {

        }
        /// <summary>
        /// payId alone; PayManager has already stored the result callback that PayCheckCallBack
        /// will use.
        /// </summary>
        public override void OrderPay(int payId)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPay", payId);
        }

        public override void OrderPay(int payId, int price)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPay", payId, price);
        }

        public override void OrderPay(int payId, string userData)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPay", payId, userData);
        }
        public override void OrderPay(int payId, int price, string userData)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPay", payId, price, userData);
        }
        /// <summary>
        /// OrderPayWithType sends the same four argument types under its own bridge name,
        /// orderPayWithType.
        /// </summary>
        public override void OrderPay(int payId, int price, int type, string userData)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPay", payId, price,type, userData);
        }
        public override int GetGiftCtrlFlagUse(int giftId)
        {
            // Returns whatever int the bridge yields for giftId; PayBase answers 0 instead.
            return Singleton<AndroidBridge>.Instance.CallFun<int>("getGiftCtrlFlagUse", giftId);
        }

        public override bool IsSupportExit()
        {
            // PayManager.ShowExitPanel asks this before choosing between the platform exit dialog
            // and the in-scene ExitPanel.
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isSupportExit");
        }

        public override void OpenExitGame()
        {
            Singleton<AndroidBridge>.Instance.CallFun("openExitGame");
        }

        public override bool IsMoreGameBtn()
        {
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isMoreGameBtn");
        }

        public override void OpenMoreGame()
        {
            Singleton<AndroidBridge>.Instance.CallFun("openMoreGame");
        }
        public override bool IsPayReady()
        {
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isPayReady");
        }
        public override string GetDefaultFeeInfo()
        {
            // String result; PayBase's default is an empty string.
            return Singleton<AndroidBridge>.Instance.CallFun<string>("getDefaultFeeInfo");
        }

        public override int GetDefaultPayType()
        {
            return Singleton<AndroidBridge>.Instance.CallFun<int>("getDefaultPayType");
        }

        public override bool IsBillingPointExist(string bp)
        {
            // Queried per billing point name; PayBase answers true for any name.
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isBillingPointExist", bp);
        }

        public override int GetButtonType(int id)
        {
            return Singleton<AndroidBridge>.Instance.CallFun<int>("getButtonType", id);
        }

        public override int GetMarketType()
        {
            return Singleton<AndroidBridge>.Instance.CallFun<int>("getMarketType");
        }

        public override void OrderPayWithType(int payId, int price, int payType, string userData)
        {
            Singleton<AndroidBridge>.Instance.CallFun("orderPayWithType", payId, price, payType, userData);
        }

        public override void OpenMarket(string packageName)
        {
            Singleton<AndroidBridge>.Instance.CallFun("openMarket", packageName);
        }

        public override void OpenAppraise()
        {
            Singleton<AndroidBridge>.Instance.CallFun("openAppraise");
        }

        //得到订单信息列表
        public override int[] GetLostPayList()
        {
           // Returns the int array the bridge reports; PayManager.GetLostPayList hands it back as
           // it is.
           return Singleton<AndroidBridge>.Instance.CallActivityFun<int[]>("GetPayList");
        }

        //清除支付列表
        public override void ClearPayList(int payId)
        {
            // PayManager.PayCheckCallBack calls this with the payId of each payment whose reply it
            // handled.
            Singleton<AndroidBridge>.Instance.CallActivityFun("ClearPayList",payId);
        }
    }


}
