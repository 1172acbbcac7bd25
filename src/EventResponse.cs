using System;
using UnityEngine;
using NetFramework;
using Obdatec.Extend;

[Serializable]
public class EventRequest : HongbaoRequest
{
    public const string EVT_REACH_GOAL = "reachGoal";
    public const string EVT_WX_LOGIN = "wxLogin";
    public const string EVT_GET_CASH_SWITCH = "cashUseValue";
    public const string EVT_OPEN_TIXIAN_UI = "withdrawUseValue";
    public const string EVT_GET_TIXIAN_SWITCH = "withdrawRetValue";
    public const string EVT_VALUE_SUCCESS = "success";
    public const string EVT_VALUE_FAIL = "fail";
    public const string EVT_VALUE_OPEN = "1";
    public const string EVT_VALUE_CLOSE = "0";
    public const string EVT_VALUE_TIMEOUT_ERROR = "2";

    public string eventId = "";
    public string eventValue = "";
    public string sign = "";

    public override string url {
        get {
            if (HongbaoSender.isTest) {
                return "http://192.168.1.250:6107/eventpostpoint/v1";
            }
            return "https://game-api.example:6601/eventpostpoint/v1";
        }
    }

    public override void CalcSign()
    {
        string code = lsn + appid + pid + imei + eventId + eventValue + md5Key;
        sign = Encoder.EncodeMD5(code);
    }
}

[Serializable]
class EventResponse : HongbaoResponse<EventRequest>
{
    public override bool isSignValid(EventRequest req)
    {
        return true;
    }
}
