/*
 * Singleton front end for payments and store queries. Queries and the non-order calls forward
 * directly to mInterface, which init sets to PayAndroid when it is still null. Order calls store
 * one result callback in payCallFun and then start the order. PayCheckCallBack later parses the
 * platform's payId#result#desc reply, reports a PayStatus to that callback, clears it and clears
 * the payment from the lost-payment list. ShowExitPanel picks between the platform exit dialog and
 * an ExitPanel object found under any Canvas.
 */
using System;
using Obdatec.Extend;

namespace Obdatec
{
    public class PayManager : Obdatec.Extend.MonoSingleton<PayManager, PayBase>, Obdatec.Extend.SingletonInterface<PayManager>
    {
        /// <summary>
        /// Only one pending payment callback is kept. Starting a second order before the first
        /// reply replaces it, and the first reply then goes to the second caller.
        /// </summary>
        private Action<PayStatus, int, string> payCallFun;

        public void init()
        {
            if (mInterface == null)
            {
                mInterface = new PayAndroid();
                mInterface.init();
            }
        }

        public void OrderPay(int payId, Action<PayStatus, int, string> callFun)
        {
            // Set before the platform call so that even a reply delivered during the call finds
            // it.
            this.payCallFun = callFun;
            this.mInterface.OrderPay(payId);
        }
        public void OrderPay(int payId, int price, Action<PayStatus, int, string> callFun)
        {
            this.payCallFun = callFun;
            this.mInterface.OrderPay(payId, price);
        }
        public void OrderPay(int payId, string userData, Action<PayStatus, int, string> callFun)
        {
            this.payCallFun = callFun;
            this.mInterface.OrderPay(payId, userData);
        }
        public void OrderPay(int payId, int price, string userData, Action<PayStatus, int, string> callFun)
        {
            this.payCallFun = callFun;
            this.mInterface.OrderPay(payId, price, userData);
        }
        public void OrderPay(int payId, int price, int type, string userData, Action<PayStatus, int, string> callFun)
        {
            this.payCallFun = callFun;
            this.mInterface.OrderPay(payId, price, type,userData);
        }
        public int GetGiftCtrlFlagUse(int giftId)
        {
            return this.mInterface.GetGiftCtrlFlagUse(giftId);
        }
        public bool IsSupportExit()
        {
            return this.mInterface.IsSupportExit();
        }

        public void OpenExitGame()
        {
            this.mInterface.OpenExitGame();
        }
        public bool IsMoreGameBtn()
        {
            return this.mInterface.IsMoreGameBtn();
        }
        public void OpenMoreGame()
        {
            this.mInterface.OpenMoreGame();
        }
        public bool IsPayReady()
        {
            return this.mInterface.IsPayReady();
        }
        public string GetDefaultFeeInfo()
        {
            return this.mInterface.GetDefaultFeeInfo();
        }
        /// <summary>
        /// Delegates to the platform; PayBase's default is a one-element array holding 0.
        /// </summary>
        public int[] GetLostPayList()
        {
            return this.mInterface.GetLostPayList();
        }

        public void ClearPayList(int payId)
        {
            this.mInterface.ClearPayList(payId);
        }

        /// <summary>
        /// Example: "12#Paysuccess#ok" invokes the callback with PaySuccess, 12 and "ok", then
        /// clears payId 12.
        /// </summary>
        public void PayCheckCallBack(string param)
        {
            // With no callback waiting the whole reply is dropped, so ClearPayList is not called
            // for it.
            if (this.payCallFun == null) return;
            // At most three parts, so any '#' inside desc is kept; fewer than two '#' makes the
            // indexing below throw.
            string[] results = param.Split(new char[] { '#' }, 3);
            // Convert.ToInt32 throws FormatException if the first part is not an integer, and
            // OverflowException if it is out of int range.
            int payId = Convert.ToInt32(results[0]);
            string result = results[1];
            string desc = results[2];

            // Starts as PayFail, so any result text other than the three known ones, for example
            // "Paytimeout", is reported as a failure. Matching is case-sensitive, so "PaySuccess"
            // with a capital S also ends up as PayFail.
            PayStatus flag = PayStatus.PayFail;
            if(result.Equals("Paysuccess"))
            {
                flag = PayStatus.PaySuccess;
            } else if (result.Equals("Payfail"))
            {
                flag = PayStatus.PayFail;
            } else if(result.Equals("Paycancel"))
            {
                flag = PayStatus.PayCancel;
            }
            this.payCallFun.Invoke(flag, payId, desc);
            // Cleared only after the callback returns; an order started from inside the callback
            // has its new callback reset to null here.
            this.payCallFun = null;
            // Clears the answered payId from the platform's list whatever the status, success,
            // failure or cancel.
            this.ClearPayList(payId);
        }

        public int GetDefaultPayType()
        {
            return this.mInterface.GetDefaultPayType();
        }

        public bool IsBillingPointExist(string bp)
        {
            return this.mInterface.IsBillingPointExist(bp);
        }

        public int GetButtonType(int id)
        {
            return this.mInterface.GetButtonType(id);
        }

        public int GetMarketType()
        {
            return this.mInterface.GetMarketType();
        }
        /// <summary>
        /// Uses the same single callback slot as OrderPay, so its reply is also handled by
        /// PayCheckCallBack.
        /// </summary>
        public void OrderPayWithType(int payId, int price, int payType, string userData, Action<PayStatus, int, string> callFun)
        {
            this.payCallFun = callFun;
            this.mInterface.OrderPayWithType(payId, price, payType, userData);
        }

        public void OpenMarket(string packageName)
        {
            this.mInterface.OpenMarket(packageName);
        }
        public void OpenAppraise()
        {
            this.mInterface.OpenAppraise();
        }

        /// <summary>
        /// Uses the platform dialog when IsSupportExit is true; otherwise it activates every child
        /// named ExitPanel found under every Canvas.
        /// </summary>
        public void ShowExitPanel()
        {
            if (IsSupportExit())
            {
                OpenExitGame();
            }
            else
            {
                // FindObjectsOfTypeAll also returns inactive objects and loaded assets, so
                // disabled Canvases are searched too.
                var rts = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Canvas));
                foreach (var rt in rts)
                {
                    // A result that tests false, such as null, is skipped; every match is
                    // activated, not just the first.
                    var transform = Sys.FindChild((rt as UnityEngine.Canvas).transform, "ExitPanel");
                    if (transform)
                    {
                        transform.gameObject.SetActive(true);
                    }
                }
            }


        }
    }

}
