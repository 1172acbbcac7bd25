using System;
using UnityEngine;
using NetFramework;
using Obdatec.Extend;

[Serializable]
public class AmountRequest : HongbaoRequest
{
    public int redBalance = 0;
    public int videoNums = 0;
    public string sign = "";

    public override string url {
        get {
            if (HongbaoSender.isTest) {
                return "http://192.168.1.250:6107/diamondtotalpoint/v4";
            }
            return "https://game-api.example:6601/diamondtotalpoint/v4";
        }
    }

    public override void CalcSign()
    {
        string code = lsn + appid + pid + imei + redBalance + videoNums + md5Key;
        sign = Encoder.EncodeMD5(code);
    }
}

[Serializable]
class AmountResponse : HongbaoResponse<AmountRequest>
{
    public int redBalance = 0;
    public int maxBalance = 0;
    public string sign;

    public override bool isSignValid(AmountRequest req)
    {
        return sign == Encoder.EncodeMD5(req.lsn + req.appid + req.pid + req.imei + redBalance + maxBalance + resMd5Key);
    }
}
