using Obdatec;
using Obdatec.Extend;

public abstract class HongbaoRequest
{

    protected const string md5Key = "<request-sign-key>";

    public abstract string url {
        get;
    }

    public string pid = CoreManager.Instance.GetPrjid();
    public string lsn = CoreManager.Instance.GetLsn();
    public string appid = CoreManager.Instance.GetAppid();
    public string imei = CoreManager.Instance.GetImei();

    public abstract void CalcSign();
}
