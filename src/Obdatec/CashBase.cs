/*
 * Abstract base for cash back ends. Every member is a virtual no-op, so a subclass overrides only
 * the calls its platform supports.
 */
using UnityEngine;

namespace Obdatec
{
public abstract class CashBase
{
    public virtual void init()
    {

    }
    
    public virtual void setDomainType(DomainType type)
    {
        
    }

    public virtual void getCashConfig()
    {
        
    }

    public virtual void reportBalance(int redBalance,int videoNumbs)
    {
        
    }

    public virtual void cashMoney(int type, string openid, string accessToken, float amount,int withdrawType)
    {

    }
}

}
