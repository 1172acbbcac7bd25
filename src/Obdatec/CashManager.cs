/*
 * Forwards cash requests to the back end in mInterface and hands the reply string back to a
 * caller. The overloads that take a callback store it before sending the request.
 * GetCashInfoCallBack parses the '#'-separated reply, calls the stored callback once and then
 * clears it.
 */
using Obdatec.Extend;
using UnityEngine;

namespace Obdatec
{

    public class CashManager : MonoSingleton<CashManager, CashBase>, SingletonInterface<CashManager>
    {
        public delegate void RedPacketInfoCallback(bool result, string info);

        /// <summary>
        /// Only one callback is held at a time. Starting a new request before the previous reply
        /// arrives replaces it, and the obsolete overloads leave any stored callback in place to
        /// receive their reply.
        /// </summary>
        private RedPacketInfoCallback getRedPacketInfoCallFun = null;

        public void init()
        {
            // Creates the Android back end only when none is set, so later init calls keep the
            // first one.
            if (mInterface == null)
            {
                mInterface = new CashAndroid();
                mInterface.init();
            }
        }

        public void setDomainType(DomainType type)
        {
            mInterface.setDomainType(type);
        }
        
        [System.Obsolete("This function is obsolete")]
        public void getCashConfig()
        {
            mInterface.getCashConfig();
        }

        [System.Obsolete("This function is obsolete")]
        public void reportBalance(int redBalance, int videoNumbs)
        {
            mInterface.reportBalance(redBalance,videoNumbs);
        }

        [System.Obsolete("This function is obsolete")]
        public void cashMoney(int type, string openid, string accessToken, float amount, int withdrawType)
        {
            mInterface.cashMoney(type,openid,accessToken,amount,withdrawType);
        }

        public void getCashConfig(RedPacketInfoCallback callFun)
        {
            // The callback is stored before the request, so a reply delivered during the call
            // still finds it.
            GetRedPacketInfo(callFun);
            mInterface.getCashConfig();
        }

        public void reportBalance(int redBalance, int videoNumbs, RedPacketInfoCallback callFun)
        {
            GetRedPacketInfo(callFun);
            mInterface.reportBalance(redBalance,videoNumbs);
        }

        public void cashMoney(int type, string openid, string accessToken, float amount, int withdrawType, RedPacketInfoCallback callFun)
        {
            GetRedPacketInfo(callFun);
            mInterface.cashMoney(type,openid,accessToken,amount,withdrawType);
        }
        
        public void GetRedPacketInfo(RedPacketInfoCallback callFun)
        {
            getRedPacketInfoCallFun = callFun;
        }
        
        //result 回调
        public void GetCashInfoCallBack(string result)
        {
            if (getRedPacketInfoCallFun == null)
            {
                return;
            }
            // The reply is split into at most three parts, so any further '#' stays inside the
            // third part, and fewer than three parts makes the indexing throw. Example: "120#50#0"
            // calls back with true and "120", while "120#50#1" calls back with false and "120".
            string[] strArray = result.Split(new char[] { '#' }, 3);
            string redBalance = strArray[0];
            string coinBalance = strArray[1];
            string rp = strArray[2];
            bool ret = false;
            if (rp.Equals("0"))
            {
                ret = true;
            }

            getRedPacketInfoCallFun(ret, redBalance);
            // Cleared after use, so a second reply without a new request is ignored.
            getRedPacketInfoCallFun = null;

        }

    }

}
