/*
 * Abstract base for the payment and store operations behind PayManager. Void methods do nothing by
 * default, and queries return fixed values: 0 for the int queries, true for IsSupportExit,
 * IsPayReady and IsBillingPointExist, false for IsMoreGameBtn, and an empty string for
 * GetDefaultFeeInfo. A subclass that overrides nothing thus reports payment as ready and every
 * billing point as present, while sending no order at all.
 */
namespace Obdatec
{
	public abstract class PayBase
    {
        public virtual void init()
        {
        }
        public virtual void OrderPay(int payId)
        {
        }

        public virtual void OrderPay(int payId, int price)
        {
        }

        public virtual void OrderPay(int payId, string userData)
        {
        }
        public virtual void OrderPay(int payId, int price, string userData)
        {
        }
        public virtual void OrderPay(int payId, int price, int type, string userData)
        {
        }
        public virtual int GetGiftCtrlFlagUse(int giftId)
        {
            return 0;
        }
        public virtual bool IsSupportExit()
        {
            // Defaults to true, so PayManager.ShowExitPanel calls OpenExitGame, which is empty
            // here; PayPc returns false to reach the scene's ExitPanel instead.
            return true;
        }
        public virtual void OpenExitGame()
        {
        }
        public virtual bool IsMoreGameBtn()
        {
            return false;
        }
        public virtual void OpenMoreGame()
        {
        }
        public virtual bool IsPayReady()
        {
            // Reports ready even though the base OrderPay methods do nothing.
            return true;
        }
        public virtual string GetDefaultFeeInfo()
        {
            return "";
        }
        public virtual int GetDefaultPayType()
        {
            return 0;
        }
        public virtual bool IsBillingPointExist(string bp)
        {
            return true;
        }
        public virtual int GetButtonType(int id)
        {
            return 0;
        }
        public virtual int GetMarketType()
        {
            return 0;
        }
        public virtual void OrderPayWithType(int payId, int price, int payType, string userData)
        {

        }
        public virtual void OpenMarket(string packageName)
        {

        }
         public virtual void OpenAppraise()
        {
        }

        //得到订单信息列表
        public virtual int[] GetLostPayList()
        {
            // The default is a one-element array holding 0, not an empty array, so a caller
            // looping over it sees one entry with payId 0.
            return new int[1];
        }

        //清除支付列表
        public virtual void ClearPayList(int payId)
        {

        }
    }
}
