/*
 * Implements CoreBase without native calls: the app name comes from Unity's productName, config
 * requests succeed at once, and word filtering returns its input. Most other operations do
 * nothing.
 */
using UnityEngine;
using WbAESLibrary;

namespace Obdatec {
    class CorePc : CoreBase {
 
        public override void init() {

        }

        public override bool GetIsHarmonyOs() {
            return false;
        }

        public CorePc() {

        }

        public override string GetAppName() {

            // Application.productName is the product name set in Unity's player settings.
            return Application.productName;
        }

        public override void InitGameConfig(int version) {
            // Reports success at once by passing "0", so a callback set through
            // SetOnNewConfigFectched runs synchronously with true inside this call.
            CoreManager.Instance.GetGameConfigCallBack("0");
        }

        public override string GetConfigValue(string key) {
            // Returns the same value for every key.
            return "2";
        }

        #region 积分商城

        public override void GetIntegralData() {
      
        }

        public override void ReportIntegral(string json) {
    
        }

        public override void OpenIntegralActivity() {
    
        }

        #endregion

        #region 过滤
        public override void wordFilterUpdate() {

        }

        public override string wordFilter(string sentence) {
            // Returns the input unchanged.
            return sentence;
        }

        #endregion

        public override void setSceneName(string name) {

        }

        public override bool isRedeemEnable() {
            return true;
        }

        public override void getOrderData(string outOrderId) {

        }

        public override void getProductData() {

        }

        public override void getLostOrderData() {

        }

        public override void updateOrderState(string orderList) {

        }

        public override void openNewIntegralActivity(string actJson) {

        }

        #region 问卷调查
        public override void openQuestionH5(string winId) {
   
        }

        public override void getQuestionWinConfig() {
            
        }

        public override int getQuestionResState() {
            return 0;
        }

        public override void getVerForNet() {

        }
        #endregion
    }

}
