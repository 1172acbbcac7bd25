using System;
using UnityEngine;
using NetFramework;
using Obdatec;
using Obdatec.Extend;

[Serializable]
class TixianRequest : HongbaoRequest
{
    public int type = 0;//提整合的类型 1 微信，默认为0微信
    public string openid = "";
    public string accessToken = "";
    public string package = CoreManager.Instance.GetPackageName();
    public string amount = "0";
    public string sign;

    public override string url {
        get {
            if (HongbaoSender.isTest) {
                return "http://192.168.1.250:6107/redpackwithdraw/v4";
            }
            return "https://game-api.example:6601/redpackwithdraw/v4";
        }
    }

    public override void CalcSign()
    {
        string code = lsn + appid + pid + imei + openid + accessToken + amount + md5Key;
        sign = Encoder.EncodeMD5(code);
    }
}

[Serializable]
public class TixianHistory
{
    public string date;
    public string amount;
    public string desc;
}

[Serializable]
class TixianResponse : HongbaoResponse<TixianRequest>
{
    public TixianHistory[] withdrawHistory;

    public override bool isSignValid(TixianRequest req)
    {
        return true;
    }
}
