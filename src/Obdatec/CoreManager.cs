/*
 * Exposes the platform operations to game code as a MonoSingleton, forwarding each call to the
 * CoreBase implementation in mInterface. Many operations are asynchronous: the caller's callback
 * is stored, the request is sent, and the reply later arrives as one string passed to a public
 * CallBack method, which parses it and runs the stored callback. Single-slot callbacks are
 * replaced by each new request and mostly cleared after use, while integral v2 and questionnaire
 * callbacks are queued per action key and answered first in, first out. Forwarding methods use
 * mInterface without a null check, so it must be set, for example by init, before they run.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using WbAESLibrary;
using Obdatec.Extend;

namespace Obdatec {
    public class CoreManager : MonoSingleton<CoreManager, CoreBase>, SingletonInterface<CoreManager> {

        #region 解决乱序问题
        /// <summary>
        /// Order list from the last action-code-1 reply; ReportIntegralAll builds its report from
        /// it, and the code-2 reply hands its ordertList to the report callback.
        /// </summary>
        private Order order = null;

        public delegate void GameConfigCallback(bool result);
        /// <summary>
        /// Single slot: a later SetOnNewConfigFectched replaces an earlier callback, and
        /// GetGameConfigCallBack clears it after one use.
        /// </summary>
        private GameConfigCallback getGameConfigCallFun = null;

        public delegate void IntegralReportCallback(int code, string msg, List<OrdertListItem> ordertList);
        /// <summary>
        /// Set by ReportIntegralAll or SetIntegralReportCallback; run once by the code-2 reply,
        /// then cleared.
        /// </summary>
        private IntegralReportCallback getIntegralReportCallFun = null;

        public delegate void MobliePointsCallback(List<OrdertListItem> ordertList);
        /// <summary>
        /// Set by GetIntegralData; run once by a non-empty code-1 reply, then cleared.
        /// </summary>
        private MobliePointsCallback getMobliePointsCallFun = null;

        public delegate void IntegralCallback(string result);
        /// <summary>
        /// Set by OpenIntegralActivity; run once by a non-empty code-0 reply, then cleared.
        /// </summary>
        private IntegralCallback getIntegralCallFun = null;
        #endregion

        public delegate void IntegralOutOrderIdCallback(string result);
        /// <summary>
        /// Unlike the other single slots, this one is not cleared after IntegralOutOrderIdCallBack
        /// runs it, so it fires for every later non-empty id.
        /// </summary>
        private IntegralOutOrderIdCallback integralOutOrderIdCallFun = null;

        #region 积分2.0
        /// <summary>
        /// Queues of v2 callbacks keyed by action code as a string, "3" to "6" from the request
        /// methods below; the default branch of GetIntegralDataCallBack dequeues from the matching
        /// queue, so replies are paired with requests in the order they were made.
        /// </summary>
        private Dictionary<string, Queue<IntegralV2Callback>> dicFunc = new Dictionary<string, Queue<IntegralV2Callback>>();

        public delegate void IntegralV2Callback(string result);
        #endregion

        #region 问卷调查
        public delegate void QuestionCallback(bool isSuc, string info);
        /// <summary>
        /// Questionnaire callbacks keyed by action name, "close" or "queryPopList", dequeued in
        /// GetQuestionDataCallBack.
        /// </summary>
        private Dictionary<string, Queue<QuestionCallback>> dicQuestionFunc = new Dictionary<string, Queue<QuestionCallback>>();
        #endregion


        /// <summary>
        /// Creates the Android implementation only once; later calls keep the existing mInterface.
        /// </summary>
        public void init() {
            if (null == mInterface) {
                mInterface = new CoreAndroid();
                mInterface.init();
            }
        }

        public void UseCDKey(string dhm, Action<CDKeyState, string, string> callFun) {
            // The callback is stored before the request so that CDKeyCallBack can find it; a
            // second UseCDKey before the reply replaces the first callback.
            cdKeyCallFun = callFun;
            mInterface.UseCDKey(dhm);
        }

        public bool CDKeyIsSupport() {
            return mInterface.CDKeyIsSupport();
        }

        /// <summary>
        /// 打开活动页
        /// </summary>
        public void OpenActivityPage() {
            mInterface.OpenActivityPage();
        }
        /// <summary>
        /// 打开活动公告页
        /// </summary>
        public void OpenActivityNotice() {
            mInterface.OpenActivityNotice();
        }

        /// <summary>
        /// 打开排行榜
        /// </summary>
        public void OpenRank() {
            mInterface.OpenRank();
        }

        public void OpenUserAgreement() {
            mInterface.OpenUserAgreement();
        }

        public void OpenPrivacyPolicy() {
            mInterface.OpenPrivacyPolicy();
        }

        public void OpenUserAgreementByWeb() {
            mInterface.OpenUserAgreementByWeb();
        }

        /// <summary>
        /// 反馈
        /// </summary>
        public void OpenFeedback() {
            mInterface.OpenFeedback();
        }

        public void OpenMarketPlus(string url, string param) {
            mInterface.OpenMarketPlus(url, param);
        }

        public void OpenUserAgreementNoCompany() { 
            mInterface.OpenUserAgreementNoCompany();
        }

        /// <summary>
        /// 提交排行榜数据
        /// </summary>
        /// <param name="userId">玩家唯一标识，若无类似ID 可随机一个8位以上的字符串</param>
        /// <param name="level">玩家等级</param>
        /// <param name="score">玩家分数</param>
        /// <param name="usedCoins">玩家消耗金币数量</param>
        /// <param name="leftCoins">玩家当前剩余金币数量</param>
        public void SumbitRankData(string userId, int level, int score, int usedCoins, int leftCoins) {
            mInterface.SumbitRankData(userId, level, score, usedCoins, leftCoins);
        }

        /// <summary>
        /// 设置游戏名称
        /// </summary>
        /// <param name="gameName"></param>
        public void SetGameName(string gameName) {
            mInterface.SetGameName(gameName);
        }

        /// <summary>
        /// 获取应用名称
        /// </summary>
        /// <returns></returns>
        public string GetAppName() { 
            return mInterface.GetAppName();
        }

        /// <summary>
        /// 获取渠道编号
        /// </summary>
        /// <returns></returns>
        public string GetChannel() {
            return mInterface.GetChannel();
        }

        /// <summary>
        /// 获取prj编号
        /// </summary>
        /// <returns></returns>
        public string GetPrjid() {
            return mInterface.GetPrjid();
        }

        /// <summary>
        /// 获取游戏id
        /// </summary>
        /// <returns></returns>
        public string GetAppid() {
            return mInterface.GetAppid();
        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <returns></returns>
        public string GetLsn() {
            return mInterface.GetLsn();
        }
      
        /// <summary>
        /// 获取uuid
        /// </summary>
        /// <returns></returns>
        public string GetUuid() {
            return mInterface.GetUuid();
        }

        /// <summary>
        /// 获取IMSI
        /// </summary>
        /// <returns></returns>
        public string GetImsi() {
            return mInterface.GetImsi();
        }

        /// <summary>
        /// 获取IMEI
        /// </summary>
        /// <returns></returns>
        public string GetImei() {
            return mInterface.GetImei();
        }

        /// <summary>
        /// 获取Oaid
        /// </summary>
        /// <returns></returns>
        public string GetOaid() {
            return mInterface.GetOaid();
        }

        /// <summary>
        /// 获取网络状态 0:无网络 1：wifi 2.4g 3:4g 4:5g
        /// </summary>
        /// <returns></returns>
        public int GetNetState() {
            return mInterface.GetNetState();
        }

        /// <summary>
        /// 获取AppKey
        /// </summary>
        /// <returns></returns>
        public string GetAppkey() {
            return mInterface.GetAppkey();
        }

        /// <summary>
        /// 校验签名
        /// </summary>
        /// <param name="successCall"></param>
        /// <param name="failCall"></param>
        public void CheckSignature(UnityAction successCall, UnityAction failCall) {
            // Logs a start event, then runs Signature.CheckSignature as a coroutine on this
            // MonoBehaviour. Each outcome logs its own event before invoking the caller's action,
            // and both actions must be non-null because Invoke is called on them directly.
            TjManager.Instance.TJCustomEvent("dn_checksign_start");
            StartCoroutine(Signature.CheckSignature(() => {
                TjManager.Instance.TJCustomEvent("dn_checksign_succ");
                successCall.Invoke();
            }, () => {
                TjManager.Instance.TJCustomEvent("dn_checksign_fail");
                failCall.Invoke();
            }));
        }

        /// <summary>
        /// 获取包名
        /// </summary>
        /// <returns></returns>
        public string GetPackageName() {
            return mInterface.GetPackageName();
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public string GetVerName() {
            return mInterface.GetVerName();
        }

        /// <summary>
        /// 获取提审状态
        /// </summary>
        /// <returns></returns>
        public bool GetAuditSwitch() {
            return mInterface.GetAuditSwitch();
        }

        /// <summary>
        /// 获取自定义开关
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetCustomSwitch(string key) {
            return mInterface.GetCustomSwitch(key);
        }

        /// <summary>
        /// 打开外部url
        /// </summary>
        /// <param name="url"></param>
        public void OpenUrl(string url) {
            mInterface.OpenUrl(url);
        }

        /// <summary>
        /// 打开内部url
        /// </summary>
        /// <param name="url"></param>
        public void OpenInnerUrl(string url) {
            mInterface.OpenInnerUrl(url);
        }

        /// <summary>
        /// 打开webview的弹框
        /// </summary>
        /// <param name="url"></param>
        public void OpenDialogWeb(string url, string title) {
            mInterface.OpenDialogWeb(url, title);
        }

        /// <summary>
        /// 打开webview的活动页
        /// </summary>
        /// <param name="url"></param>
        public void OpenActivityWeb(string url, string title) {
            mInterface.OpenActivityWeb(url, title);
        }

        /// <summary>
        /// 设置推送
        /// </summary>
        /// <param name="id">推送唯一的id</param>
        /// <param name="body">推送文本内容</param>
        /// <param name="fireDate">推送时间</param>
        /// <param name="unitInterval">重复间隔时间 单位为毫秒</param>
        public void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo) { 
            mInterface.NotifyNotification(id, body, fireDate, unitInterval, userinfo);
        }

        /// <summary>
        /// 取消推送
        /// </summary>
        /// <param name="id"></param>
        public void CancleNotification(int id) {
            mInterface.CancleNotification(id);
        }


        /// <summary>
        /// 取消所有推送
        /// </summary>
        public void CancleNotificationAll() { 
            mInterface.CancleNotificationAll();
        }

        /// <summary>
        /// 快应用是否存在
        /// </summary>
        public bool Fastmark() {
            return mInterface.Fastmark();
        }

        /// <summary>
        /// 跳转应用商店评价
        /// </summary>
        public void JumpComment() {
            mInterface.JumpComment();
        }

        /// <summary>
        /// 获取红包开关
        /// </summary>
        /// <returns></returns>
        public string GetRedPacketSwitch() {
            // Reads the custom switch under the key "redpacket" and returns the value as a string
            // without parsing it.
            return GetCustomSwitch("redpacket");
        }

        /// <summary>
        /// 账号注销
        /// </summary>
        public void CloseAccount() {
            mInterface.CloseAccount();
        }

        /// <summary>
        /// 初始化网络配置文件(多用于过包名验证等)
        /// </summary>
        /// <param name="version"></param>
        public void InitGameConfig(int version) {
            mInterface.InitGameConfig(version);
        }

        /// <summary>
        /// 获取网络配置文件中的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetConfigValue(string key) {
            return mInterface.GetConfigValue(key);
        }

        #region 分包初始化配置

        /// <summary>
        /// 设置分包初始化配置文件回调
        /// </summary>
        /// <param name="callFun"></param>
        public void SetOnNewConfigFectched(GameConfigCallback callFun) {
            getGameConfigCallFun = callFun;
        }

        /// <summary>
        /// Success only when result is exactly "0"; any other string, including an empty one,
        /// reports false, and a null result throws on Equals. The callback runs at most once per
        /// registration.
        /// </summary>
        public void GetGameConfigCallBack(string result) {
            var isSuc = false;
            if (result.Equals("0")) {
                isSuc = true;
            }

            getGameConfigCallFun?.Invoke(isSuc);
            getGameConfigCallFun = null;
        }
        #endregion

        #region 积分商城
        public void GetIntegralData(MobliePointsCallback callFun) {
            // The callback must be stored before the request is sent, since the code-1 reply reads
            // it, and with no callback the reply is ignored.
            SetMobliePointsCallback(callFun);
            mInterface.GetIntegralData();
        }

        public void ReportIntegral(string json) {
            mInterface.ReportIntegral(json);
        }

        public void OpenIntegralActivity(IntegralCallback callFun) {
            SetIntegralCallback(callFun);
            mInterface.OpenIntegralActivity();
        }

        public void ReportIntegralAll(IntegralReportCallback callFun) {
            // Builds a JSON array marking each stored order with status "2"; for example, orders
            // a1 and b2 give [{"orderId":"a1","status":"2"},{"orderId":"b2","status":"2"}]. An
            // empty list yields "[]". When no order list has been received yet, nothing is sent
            // and callFun is not stored.
            string reportJson = "[";
            if (order != null) {
                foreach (OrdertListItem item in order.ordertList) {
                    reportJson += "{\"orderId\":\"" + item.orderId + "\",\"status\":\"" + 2 + "\"},";
                }
                // Removes the trailing comma left by the last element; with no elements there is
                // none to remove.
                reportJson = reportJson.TrimEnd(',');
                reportJson += "]";

                Debug.Log("Integral Report = " + reportJson);
                SetIntegralReportCallback(callFun);
                ReportIntegral(reportJson);
            }
        }

        public void SetIntegralReportCallback(IntegralReportCallback callFun) {
            getIntegralReportCallFun = callFun;
        }

        public void SetMobliePointsCallback(MobliePointsCallback callFun) {
            getMobliePointsCallFun = callFun;
        }

        public void SetIntegralCallback(IntegralCallback callFun) {
            getIntegralCallFun = callFun;
        }

        public void GetIntegralDataCallBack(string result) {
            // Splits at the first '#' only, so "3#a#b" gives code "3" and info "a#b"; a result
            // with no '#' has no second element, and indexing it throws.
            var resultArray = result.Split(new char[] { '#' }, 2);

            var callType = resultArray[0];
            var info = resultArray[1];

            Debug.Log("Integral callType = " + callType);
            Debug.Log("Integral info = " + info);

            int actionCode = -1;
            // A non-numeric code drops the reply without running or clearing any callback.
            if (!System.Int32.TryParse(callType, out actionCode)) {
                return;
            }

            switch (actionCode) {
                case 0:
                    // Empty info leaves the callback in place for a later reply.
                    if (info.Length > 0) {
                        if (getIntegralCallFun != null) {
                            getIntegralCallFun(info);
                            getIntegralCallFun = null;
                        }
                    }
                    break;
                case 1:
                    if (info.Length > 0) {
                        if (getMobliePointsCallFun != null) {
                            // order is replaced only when a callback is waiting; the parsed list
                            // is kept for ReportIntegralAll and for the code-2 reply.
                            order = LitJson.JsonMapper.ToObject<Order>(info);
                            getMobliePointsCallFun(order.ordertList);
                            getMobliePointsCallFun = null;
                        }
                    }
                    break;
                case 2:
                    if (info.Length > 0) {
                        if (getIntegralReportCallFun != null) {
                            ReportInfo reportInfo = LitJson.JsonMapper.ToObject<ReportInfo>(info);
                            int retCode = -1;
                            // ret arrives as a string; if it does not parse as an int, the
                            // callback is skipped but still cleared.
                            if (System.Int32.TryParse(reportInfo.ret, out retCode)) {
                                getIntegralReportCallFun(retCode, reportInfo.msg, this.order.ordertList);
                            }
                            getIntegralReportCallFun = null;
                        }
                    }
                    break;
                default:
                    // Other codes are served from the v2 queues; for example, code 3 dequeues the
                    // oldest callback queued by getProductData. Dequeue on an empty queue throws,
                    // so each reply needs a matching earlier request, and a null entry is consumed
                    // without a call.
                    string key = actionCode + "";
                    if (dicFunc.ContainsKey(key)) {
                        IntegralV2Callback callback = dicFunc[key].Dequeue();
                        if(callback == null) {
                            break;
                        }

                        callback(info);
                    }
                    break;
            }
        }
        #endregion

        public void GetSceneNameCallBack() {
            // Reads the active scene's name from SceneManager and passes it to the platform layer.
            Scene scene = SceneManager.GetActiveScene();
            mInterface.setSceneName(scene.name);
            Debug.Log("scene name = " + scene.name);
        }

        #region 过滤
        public void wordFilterUpdate() {
            mInterface.wordFilterUpdate();
        }

        public string wordFilter(string sentence) {
            return mInterface.wordFilter(sentence);
        }
        #endregion

        public bool isRedeemEnable() {
            return mInterface.isRedeemEnable();
        }

        #region 积分2.0
        public void SetIntegralV2Callback(string action, IntegralV2Callback callFun) {
            // Creates the queue on first use of an action key; callbacks, including null ones, are
            // appended in order.
            if(!dicFunc.ContainsKey(action)) {
                dicFunc[action] = new Queue<IntegralV2Callback>();
            }
            dicFunc[action].Enqueue(callFun);
        }

        public void getOrderData(string outOrderId, IntegralV2Callback callFun) {
            // ""+4 is the key "4", the action code the reply must carry to reach this callback.
            SetIntegralV2Callback(""+4, callFun);
            mInterface.getOrderData(outOrderId);
        }

        public void getProductData(IntegralV2Callback callFun) {
            SetIntegralV2Callback(""+3, callFun);
            mInterface.getProductData();
        }

        public void getLostOrderData(IntegralV2Callback callFun) {
            SetIntegralV2Callback(""+5, callFun);
            mInterface.getLostOrderData();
        }

        public void updateOrderState(string orderList, IntegralV2Callback callFun) {
            SetIntegralV2Callback(""+6, callFun);
            mInterface.updateOrderState(orderList);
        }

        public void openNewIntegralActivity(string actJson) {
            // No callback is queued for this request.
            mInterface.openNewIntegralActivity(actJson);
        }

        #endregion

        #region set outerOrderId for integral get gold;
        public void SetIntegralOutOrderIdCallback(IntegralOutOrderIdCallback callFun) {
            integralOutOrderIdCallFun = callFun;
        }

        public void IntegralOutOrderIdCallBack(string outOrderId) {
            // Empty ids are ignored; a non-empty id runs the stored callback if one is set.
            if (outOrderId.Length > 0) {
                if (integralOutOrderIdCallFun != null) {
                    integralOutOrderIdCallFun(outOrderId);
                }
            }
        }
        #endregion

        public bool GetIsHarmonyOs() {
            return mInterface.GetIsHarmonyOs();
        }

        #region 问卷调查
        public void openQuestionH5(string winId, QuestionCallback func) {
            // Keyed "close", so the reply for this window must come back under that action name.
            SetQuestionCallBack("close", func);
            mInterface.openQuestionH5(winId);
        }

        public void getQuestionWinConfig(QuestionCallback func) {
            SetQuestionCallBack("queryPopList", func);
            mInterface.getQuestionWinConfig();
        }

        public SurveyResState getQuestionResState() {
            // The platform's int is cast directly; CoreBase's default of 0 gives the enum value
            // numbered 0.
            return (SurveyResState)mInterface.getQuestionResState();
        }

        public void getVerForNet() {
            mInterface.getVerForNet();
        }
        #region 
        public void SetQuestionCallBack(string action, QuestionCallback callFun) {
            if (!dicQuestionFunc.ContainsKey(action)) {
                dicQuestionFunc[action] = new Queue<QuestionCallback>();
            }
            dicQuestionFunc[action].Enqueue(callFun);
        }

        /// <summary>
        /// Expects "action#options". For "close", options "0" means false and anything else true,
        /// so "close#1" gives true. For other actions, success needs options longer than one
        /// character, so "queryPopList#[]" gives true and "queryPopList#x" false. Replies for
        /// unregistered actions are ignored, and a registered action with an empty queue throws on
        /// Dequeue.
        /// </summary>
        public void GetQuestionDataCallBack(string result) {
            Debug.Log("Question = " + result);

            // The limit of two parts keeps any further '#' inside options.
            var resultArray = result.Split(new char[] { '#' }, 2);

            var function = resultArray[0];
            var options = resultArray[1];

            bool isSuc = false;
            if (dicQuestionFunc.ContainsKey(function)) {
                if (function == "close") {
                    if(options == "0") {
                        isSuc = false;
                    } else {
                        isSuc = true;
                    }
                } else if (options.Length > 1) {
                    isSuc = true;
                } 

                QuestionCallback callback = dicQuestionFunc[function].Dequeue();
                if (callback != null) {
                    callback(isSuc, options);
                }
            }

        }
        #endregion
        #endregion

        #region cdkey
        /// <summary>
        /// Holds one pending CD-key callback at a time, cleared after its reply.
        /// </summary>
        private Action<CDKeyState, string, string> cdKeyCallFun;

        /// <summary>
        /// Replies that arrive while no callback is waiting are ignored.
        /// </summary>
        public void CDKeyCallBack(string param) {
            if (cdKeyCallFun == null) {
                return;
            }

            // Expects "code#state#outOrderId"; for example, "ABC#1#X9" gives state (CDKeyState)1,
            // code "ABC" and id "X9". Fewer than three parts throws on indexing, and a non-numeric
            // state throws in Convert.ToInt32, both before the callback is cleared.
            var arr = param.Split(new char[] { '#' }, 3);
            var dhm = arr[0];
            var states = (CDKeyState)Convert.ToInt32(arr[1]);
            var outOrderId = arr[2];

            // Argument order is state, code, order id, matching the Action type taken by UseCDKey.
            cdKeyCallFun(states, dhm, outOrderId);
            cdKeyCallFun = null;
        }
        #endregion
    }

    /// <summary>
    /// 平台相关操作接口（实现部分平台由宿主平台提供
    /// </summary>
    public abstract class CoreBase {

        /// <summary>
        /// Empty by default; CoreManager.init calls it once after creating the implementation.
        /// </summary>
        public virtual void init() {

        }

        #region cdkey
        /// <summary>
        /// 使用cdkey
        /// </summary>
        /// <param name="dhm"></param>
        public virtual void UseCDKey(string dhm) {

        }

        public virtual bool CDKeyIsSupport() {
            // The base reports no CD-key support.
            return false;
        }
        #endregion

        /// <summary>
        /// 打开活动页
        /// </summary>
        public virtual void OpenActivityPage() {

        }

        /// <summary>
        /// 打开活动公告页
        /// </summary>
        public virtual void OpenActivityNotice() {

        }


        /// <summary>
        /// 打开排行榜
        /// </summary>
        public virtual void OpenRank() {

        }

        public virtual void OpenUserAgreement() {

        }

        public virtual void OpenPrivacyPolicy() {

        }

        public virtual void OpenUserAgreementByWeb() {

        }

        public virtual void OpenUserAgreementNoCompany() {

        }

        /// <summary>
        /// 反馈
        /// </summary>
        public virtual void OpenFeedback() {

        }

        public virtual void OpenMarketPlus(string url, string param) {

        }

        /// <summary>
        /// 提交排行榜数据
        /// </summary>
        /// <param name="userId">玩家唯一标识，若无类似ID 可随机一个8位以上的字符串</param>
        /// <param name="level">玩家等级</param>
        /// <param name="score">玩家分数</param>
        /// <param name="usedCoins">玩家消耗金币数量</param>
        /// <param name="leftCoins">玩家当前剩余金币数量</param>
        public virtual void SumbitRankData(string userId, int level, int score, int usedCoins, int leftCoins) {

        }

        /// <summary>
        /// 设置游戏名称
        /// </summary>
        /// <param name="gameName"></param>
        public virtual void SetGameName(string gameName) {

        }


        /// <summary>
        /// 获取应用名称
        /// </summary>
        /// <returns></returns>
        public virtual string GetAppName() {
            // The string getters here return an empty string by default, not null, so callers can
            // read Length without a null check.
            return "";
        }

        /// <summary>
        /// 获取渠道编号
        /// </summary>
        /// <returns></returns>
        public virtual string GetChannel() {
            return "";
        }

        /// <summary>
        /// 获取prj编号
        /// </summary>
        /// <returns></returns>
        public virtual string GetPrjid() {
            return "";
        }

        /// <summary>
        /// 获取游戏id
        /// </summary>
        /// <returns></returns>
        public virtual string GetAppid() {
            return "";
        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        /// <returns></returns>
        public virtual string GetLsn() {
            return "";
        }

        /// <summary>
        /// 获取uuid
        /// </summary>
        /// <returns></returns>
        public virtual string GetUuid() {
            return "";
        }

        /// <summary>
        /// 获取IMSI
        /// </summary>
        /// <returns></returns>
        public virtual string GetImsi() {
            return "";
        }

        /// <summary>
        /// 获取IMEI
        /// </summary>
        /// <returns></returns>
        public virtual string GetImei() {
            return "";
        }

        /// <summary>
        /// 获取Oaid
        /// </summary>
        /// <returns></returns>
        public virtual string GetOaid() {
            return "";
        }

        public virtual string GetAppkey() {
            return "";
        }

        /// <summary>
        /// 获取网络状态 0:无网络 1：wifi 2.4g 3:4g 4:5g
        /// </summary>
        /// <returns></returns>
        public virtual int GetNetState() {
            // -1 lies outside the 0–4 codes listed above.
            return -1;
        }

        /// <summary>
        /// 获取签名
        /// </summary>
        /// <returns></returns>
        public virtual string GetSignature() {
            return "";
        }

        /// <summary>
        /// 获取包名
        /// </summary>
        /// <returns></returns>
        public virtual string GetPackageName() {
            return "";
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public virtual string GetVerName() {
            return "";
        }

        /// <summary>
        /// 获取提审状态
        /// </summary>
        /// <returns></returns>
        public virtual bool GetAuditSwitch() {
            // Defaults to true, unlike CDKeyIsSupport, GetIsHarmonyOs and Fastmark, which default
            // to false.
            return true;
        }

        /// <summary>
        /// 获取自定义开关
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual string GetCustomSwitch(string key) {
            return "";
        }

        public virtual bool GetIsHarmonyOs() {
            return false;
        }

        /// <summary>
        /// 打开外部url
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenUrl(string url) {

        }

        /// <summary>
        /// 打开内部url
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenInnerUrl(string url) {

        }

        /// <summary>
        /// 打开webview的弹框
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenDialogWeb(string url, string title) {

        }

        /// <summary>
        /// 打开webview的活动页
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenActivityWeb(string url, string title) {

        }

        /// <summary>
        /// 设置推送
        /// </summary>
        /// <param name="id">推送唯一的id</param>
        /// <param name="body">推送文本内容</param>
        /// <param name="fireDate">推送时间</param>
        /// <param name="unitInterval">重复间隔时间 单位为毫秒</param>
        public virtual void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo) {

        }

        /// <summary>
        /// 取消推送
        /// </summary>
        /// <param name="id"></param>
        public virtual void CancleNotification(int id) {

        }

        /// <summary>
        /// 取消所有推送
        /// </summary>
        public virtual void CancleNotificationAll() {

        }

        /// <summary>
        /// 快应用是否存在
        /// </summary>
        public virtual bool Fastmark() {
            return false;
        }

        /// <summary>
        /// 跳转应用商店评价
        /// </summary>
        public virtual void JumpComment() {

        }

        /// <summary>
        /// 账号注销
        /// </summary>
        public virtual void CloseAccount() {

        }

        /// <summary>
        /// The base does nothing, so a GameConfigCallback set through SetOnNewConfigFectched is not
        /// invoked by this method; CorePc's override reports back itself.
        /// </summary>
        public virtual void InitGameConfig(int version) {

        }

        public virtual string GetConfigValue(string key) {
            return "";
        }

        /// <summary>
        /// 获取积分数据
        /// </summary>
        public virtual void GetIntegralData() {

        }


        /// <summary>
        /// 上报积分数据
        /// </summary>
        /// <param name="json"></param>
        public virtual void ReportIntegral(string json) {

        }

        /// <summary>
        /// 打开积分商城活动
        /// </summary>
        public virtual void OpenIntegralActivity() {

        }

        /// <summary>
        /// 更新过滤词
        /// </summary>
        public virtual void wordFilterUpdate() {
            
        }

        /// <summary>
        /// 词语过滤
        /// </summary>
        /// <param name="sentence"></param>
        public virtual string wordFilter(string sentence) {
            // Returns an empty string rather than the input; CorePc returns the sentence
            // unchanged.
            return "";
        }

        /// <summary>
        /// 设置当前场名
        /// </summary>
        /// <param name="name"></param>
        public virtual void setSceneName(string name) {

        }

        public virtual bool isRedeemEnable() {
            // Also true by default, as in CorePc.
            return true;
        }

        public virtual void getOrderData(string outOrderId) {

        }

        public virtual void getProductData() {

        }

        public virtual void getLostOrderData() {

        }

        public virtual void updateOrderState(string orderList) {

        }

        public virtual void openNewIntegralActivity(string actJson) {
           
        }
        #region 问卷调查
        /// <summary>
        /// 打开H5问卷
        /// </summary>
        /// <param name="winId"></param>
        public virtual void openQuestionH5(string winId) {

        }

        /// <summary>
        /// 拉取问卷弹窗配置
        /// </summary>
        public virtual void getQuestionWinConfig() {
            
        }
        /// <summary>
        /// 获取问卷结果
        /// </summary>
        /// <returns></returns>
        public virtual int getQuestionResState() {
            // 0 is also what CorePc returns.
            return 0;
        }

        public virtual void getVerForNet() {

        }
        #endregion
    }
}
