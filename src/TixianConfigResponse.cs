using System;
using Obdatec.Extend;

[Serializable]
class TixianConfigRequest : HongbaoRequest
{
    public bool isNewUser = false;
    public string sign;

    public override string url {
        get {
            if (HongbaoSender.isTest) {
                return "http://192.168.1.250:6107/redpackDraw/v1";
            }
            return "https://game-api.example:6601/redpackDraw/v1";
        }
    }

    public override void CalcSign()
    {
        string code = lsn + appid + pid + imei + (isNewUser ? "true" : "false") + md5Key;
        sign = Encoder.EncodeMD5(code);
    }
}

[Serializable]
public class TixianConfigActivity
{
    //1:新用户固定提现 2:首日登录 3:签到提现 4:累计登录提现 5:圈分享提现 6:视频提现 11:跑量任务提现
    public int type = 0;
    public float amount = 0;
    public int boundNum = 0;//达到任务数
    public bool isComplete = false;
    public string desc;
}

[Serializable]
class TixianConfigData
{
    public string timestamp;
    public int loginDays = 0;
    public string descriptionUrl;
    public TixianConfigActivity[] withdrawActivity;
    public TixianHistory[] withdrawHistory;
    public string sign;
}

[Serializable]
class TixianConfigResponse : HongbaoResponse<TixianConfigRequest>
{
    public TixianConfigData data = null;

    public override bool isSignValid(TixianConfigRequest req)
    {
        string check = req.lsn + req.appid + req.pid + req.imei + data.timestamp + resMd5Key;
        return data.sign == Encoder.EncodeMD5(check);
    }
}
