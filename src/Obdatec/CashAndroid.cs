/*
 * Android cash back end. Each override forwards its arguments to the Java method of the same name
 * through the AndroidBridge singleton, with DomainType passed as its int value. No values are
 * returned here.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    internal class CashAndroid : CashBase
    {
        
        public override void init()
        {
            
        }

        public override void setDomainType(DomainType type)
        {
            Singleton<AndroidBridge>.Instance.CallFun("setDomainType",new object[]{ (int)type });
        }

        public override void getCashConfig()
        {
            Singleton<AndroidBridge>.Instance.CallFun("getCashConfig");
        }

        public override void reportBalance(int redBalance, int videoNumbs)
        {
            Singleton<AndroidBridge>.Instance.CallFun("reportBalance", new object[]{redBalance,videoNumbs});
        }

        public override void cashMoney(int type, string openid, string accessToken, float amount,int withdrawType)
        {
            Singleton<AndroidBridge>.Instance.CallFun("cashMoney", new object[]{type,openid,accessToken,amount,withdrawType});
        }
    }
}
