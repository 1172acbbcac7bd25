/*
 * Implements the platform operations on Android by passing each one to a Java method, named by a
 * string, through AndroidBridge.CallFun. Queries return the Java result directly, and actions pass
 * their arguments unchanged, except that notification user info is converted to a Java HashMap
 * first. Operations not overridden here, such as CancleNotificationAll, Fastmark and JumpComment,
 * keep CoreBase's defaults. Several requests return nothing; CoreManager stores a callback before
 * calling them and handles the reply in its callback methods.
 */
using System;
using System.Collections.Generic;
using Obdatec.Extend;
using UnityEngine;

namespace Obdatec {
    class CoreAndroid : CoreBase {

        /// <summary>
        /// Empty; the Java side is reached through AndroidBridge.Instance on each call.
        /// </summary>
        public override void init() {

        }

        public override void UseCDKey(string dhm) {
            // The outcome is handled by CoreManager.CDKeyCallBack, which runs the callback stored
            // before this call.
            AndroidBridge.Instance.CallFun("useCDKey", dhm);
        }

        public override bool CDKeyIsSupport() {
            // Synchronous JNI call; the Java bool comes back directly.
            return AndroidBridge.Instance.CallFun<bool>("CDKeyIsSupport");
        }

        /// <summary>
        /// 打开活动页
        /// </summary>
        public override void OpenActivityPage() {
            AndroidBridge.Instance.CallFun("openActivityPage");
        }

        /// <summary>
        /// 打开活动公告页
        /// </summary>
        public override void OpenActivityNotice() {
            AndroidBridge.Instance.CallFun("openActivityNotice");
        }

        /// <summary>
        /// 打开排行榜
        /// </summary>
        public override void OpenRank() {
            AndroidBridge.Instance.CallFun("openRank");
        }

        /// <summary>
        /// 打开用户协议
        /// </summary>
        public override void OpenUserAgreement() {
            AndroidBridge.Instance.CallFun("openUserAgreement");
        }

        public override void OpenUserAgreementNoCompany() {
            AndroidBridge.Instance.CallFun("openUserAgreementNoCompany");
        }

        /// <summary>
        /// 打开隐私政策
        /// </summary>
        public override void OpenPrivacyPolicy() {
            AndroidBridge.Instance.CallFun("openPrivacyPolicy");
        }

        public override void OpenUserAgreementByWeb() {
            AndroidBridge.Instance.CallFun("openUserAgreementByWeb");
        }

        /// <summary>
        /// 反馈
        /// </summary>
        public override void OpenFeedback() {
            AndroidBridge.Instance.CallFun("openFeedback");
        }

        /// <summary>
        /// 提交排行榜数据
        /// </summary>
        /// <param name="userId">玩家唯一标识，若无类似ID 可随机一个8位以上的字符串</param>
        /// <param name="level">玩家等级</param>
        /// <param name="score">玩家分数</param>
        /// <param name="usedCoins">玩家消耗金币数量</param>
        /// <param name="leftCoins">玩家当前剩余金币数量</param>
        public override void SumbitRankData(string userId, int level, int score, int usedCoins, int leftCoins) {
            // The five values are passed positionally, so their order must match the Java method's
            // parameter list.
            AndroidBridge.Instance.CallFun("sumbitRankData", userId, level, score, usedCoins, leftCoins);
        }

        public override void SetGameName(string gameName) {
            AndroidBridge.Instance.CallFun("setGameName", gameName);
        }

        /// <summary>
        /// 获取应用名称
        /// </summary>
        /// <returns></returns>
        public override string GetAppName() {
            // Each getter below makes one synchronous JNI call and returns the Java value as is;
            // nothing is cached, so repeated calls go to Java again.
            return AndroidBridge.Instance.CallFun<string>("getAppName");
        }

        /// <summary>
        /// 获取渠道编号
        /// </summary>
        /// <returns></returns>
        public override string GetChannel() {
            return AndroidBridge.Instance.CallFun<string>("getChannel");
        }

        /// <summary>
        /// 获取prj编号
        /// </summary>
        /// <returns></returns>
        public override string GetPrjid() {
            return AndroidBridge.Instance.CallFun<string>("getPrjid");
        }

        /// <summary>
        /// 获取游戏id
        /// </summary>
        /// <returns></returns>
        public override string GetAppid() {
            return AndroidBridge.Instance.CallFun<string>("getAppid");
        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <returns></returns>
        public override string GetLsn() {
            return AndroidBridge.Instance.CallFun<string>("getLsn");
        }

        public override string GetUuid() {
            return AndroidBridge.Instance.CallFun<string>("getUuid");
        }

        /// <summary>
        /// 获取IMSI
        /// </summary>
        /// <returns></returns>
        public override string GetImsi() {
            return AndroidBridge.Instance.CallFun<string>("getImsi");
        }

        /// <summary>
        /// 获取IMEI
        /// </summary>
        /// <returns></returns>
        public override string GetImei() {
            return AndroidBridge.Instance.CallFun<string>("getImei");
        }

        /// <summary>
        /// 获取Oaid
        /// </summary>
        /// <returns></returns>
        public override string GetOaid() {
            return AndroidBridge.Instance.CallFun<string>("getOaid");
        }


        public override string GetAppkey() {
            return AndroidBridge.Instance.CallFun<string>("getAppkey");
        }

        /// <summary>
        /// 获取网络状态 0:无网络 1：wifi 2.4g 3:4g 4:5g
        /// </summary>
        /// <returns></returns>
        public override int GetNetState() {
            // The int is returned without a range check, so values outside the codes listed above
            // reach callers unchanged.
            return AndroidBridge.Instance.CallFun<int>("getNetState");


        }

        /// <summary>
        /// 获取签名
        /// </summary>
        /// <returns></returns>
        public override string GetSignature() {
            return AndroidBridge.Instance.CallFun<string>("getSignature");
        }

        /// <summary>
        /// 获取包名
        /// </summary>
        /// <returns></returns>
        public override string GetPackageName() {
            // The Java method name is getPkgName, not getPackageName.
            return AndroidBridge.Instance.CallFun<string>("getPkgName");
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public override string GetVerName() {
            return AndroidBridge.Instance.CallFun<string>("getVerName");
        }

        /// <summary>
        /// 获取提审状态
        /// </summary>
        /// <returns></returns>
        public override bool GetAuditSwitch() {
            return AndroidBridge.Instance.CallFun<bool>("getAuditSwitch");
        }

        /// <summary>
        /// 获取自定义开关
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override string GetCustomSwitch(string key) {
            // The key is passed through unchanged; reading the returned string is left to callers
            // such as CoreManager.GetRedPacketSwitch.
            return AndroidBridge.Instance.CallFun<string>("getCustomSwitch", key);
        }

        public override bool GetIsHarmonyOs() {
            // Java returns an int; only 1 maps to true, so 0 or any other value means false.
            return AndroidBridge.Instance.CallFun<int>("getIsHarmonyOs") == 1;
        }

        /// <summary>
        /// 打开外部url
        /// </summary>
        /// <param name="url"></param>
        public override void OpenUrl(string url) {
            AndroidBridge.Instance.CallFun("openUrl", url);
        }

        /// <summary>
        /// 打开内部url
        /// </summary>
        /// <param name="url"></param>
        public override void OpenInnerUrl(string url) {
            AndroidBridge.Instance.CallFun("openInnerUrl", url);
        }

        /// <summary>
        /// 打开webview的弹框
        /// </summary>
        /// <param name="url"></param>
        public override void OpenDialogWeb(string url, string title) {
            AndroidBridge.Instance.CallFun("openDialogWeb", url, title);
        }

        /// <summary>
        /// 打开webview的活动页
        /// </summary>
        /// <param name="url"></param>
        public override void OpenActivityWeb(string url, string title) {
            AndroidBridge.Instance.CallFun("openActivityWeb", url, title);
        }

        public override void OpenMarketPlus(string url, string param) {
            AndroidBridge.Instance.CallFun("openMarketPlus", url, param);
        }

        /// <summary>
        /// 设置推送
        /// </summary>
        /// <param name="id">推送唯一的id</param>
        /// <param name="body">推送文本内容</param>
        /// <param name="fireDate">推送时间</param>
        /// <param name="unitInterval">重复间隔时间 单位为毫秒</param>
        public override void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo) {
            // userinfo is turned into a java.util.HashMap first; a null dictionary, or running off
            // Android, passes null to Java instead.
            AndroidBridge.Instance.CallFun("notifyNotification", id, body, fireDate, unitInterval, DicToMap(userinfo));
        }

        /// <summary>
        /// 取消推送
        /// </summary>
        /// <param name="id"></param>
        public override void CancleNotification(int id) {
            AndroidBridge.Instance.CallFun("cancleNotification", id);
        }

        /// <summary>
        /// 账号注销
        /// </summary>
        public override void CloseAccount() {
            AndroidBridge.Instance.CallFun("closeAccount");
        }

        /// <summary>
        /// Copies each key/value pair into a new java.util.HashMap. Returns null off Android, where
        /// Java objects cannot be created, and for a null dictionary.
        /// </summary>
        AndroidJavaObject DicToMap(Dictionary<string, string> dictionary) {
            if (Application.platform != RuntimePlatform.Android) {
                return null;
            }
            if (dictionary == null) { return null; }
            AndroidJavaObject jo = new AndroidJavaObject("java.util.HashMap");
            foreach (var item in dictionary) {
                // HashMap.put returns the previous value for the key, which is read here as String
                // and discarded; a Dictionary source cannot repeat keys, so each put adds a new
                // entry.
                jo.Call<String>("put", item.Key, item.Value);
            }
            return jo;
        }

        public override void InitGameConfig(int version) {
            // CoreManager waits for the outcome in GetGameConfigCallBack; CorePc calls that method
            // directly with "0" to signal success.
            AndroidBridge.Instance.CallFun("initGameConfig", version);
        }

        public override string GetConfigValue(string key) {
            return AndroidBridge.Instance.CallFun<string>("getConfigValue", key);
        }

        #region 积分商城

        public override void GetIntegralData() {
            // No return value; CoreManager handles the reply in GetIntegralDataCallBack under
            // action code 1.
            AndroidBridge.Instance.CallFun("getIntegralData");

        }

        public override void ReportIntegral(string json) {
            // The json is expected in the array form built by CoreManager.ReportIntegralAll.
            AndroidBridge.Instance.CallFun("reportIntegral", json);
        }

        public override void OpenIntegralActivity() {
            AndroidBridge.Instance.CallFun("openIntegralActivity");
        }

        #endregion

        #region 过滤词
        public override void wordFilterUpdate() {
            // Fire-and-forget call with no arguments; wordFilter below is the synchronous
            // counterpart that returns a string for the sentence.
            AndroidBridge.Instance.CallFun("wordFilterUpdate");
        }

        public override string wordFilter(string sentence) {
            return AndroidBridge.Instance.CallFun<string>("wordFilter", sentence);
        }
        #endregion

        public override void setSceneName(string name) {
            // Called from CoreManager.GetSceneNameCallBack with the active scene's name.
            AndroidBridge.Instance.CallFun("setSceneName", name);
        }

        public override bool isRedeemEnable() {
            // The Java method called here is named redeemEnable.
            return AndroidBridge.Instance.CallFun<bool>("redeemEnable");
        }

        public override void getOrderData(string outOrderId) {
            // CoreManager.getOrderData queues a callback under action code 4 before this call, and
            // the reply is matched in GetIntegralDataCallBack.
            AndroidBridge.Instance.CallFun("getOrderData", outOrderId);
        }

        public override void getProductData() {
            // Replies are matched in CoreManager under action code 3; the Java name string must
            // stay exactly as written.
            AndroidBridge.Instance.CallFun("getProdouctData");
        }

        public override void getLostOrderData() {
            // Replies are matched in CoreManager under action code 5.
            AndroidBridge.Instance.CallFun("getLostOrderData");
        }

        public override void updateOrderState(string orderList) {
            // Replies are matched in CoreManager under action code 6.
            AndroidBridge.Instance.CallFun("updateOrderState", orderList);
        }

        public override void openNewIntegralActivity(string actJson) {
            // CoreManager registers no callback for this call.
            AndroidBridge.Instance.CallFun("openNewIntegralActivity", actJson);
        }

        #region 问卷调查
        public override void openQuestionH5(string winId) {
            // CoreManager queues a callback under "close" before this call, and the reply arrives
            // in GetQuestionDataCallBack.
            AndroidBridge.Instance.CallFun("openQuestionH5", winId);
        }

        public override void getQuestionWinConfig() {
            // Paired with the "queryPopList" callback queue in CoreManager.
            AndroidBridge.Instance.CallFun("getQuestionWinConfig");
        }

        public override int getQuestionResState() {
            // Synchronous; CoreManager casts the int to SurveyResState.
            return AndroidBridge.Instance.CallFun<int>("getQuestionResState");
        }

        public override void getVerForNet() {
            // Fire-and-forget; no callback is registered for it.
            AndroidBridge.Instance.CallFun("getVerForNet");
        }
        #endregion

    }
}
