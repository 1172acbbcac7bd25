/*
 * Android back end for ads. Each override forwards its arguments, in order, to a Java method
 * through the AndroidBridge singleton. Each query returns the bridge's typed result. init does
 * nothing.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    internal class ADAndroid : ADBase
    {
        private AndroidJavaObject curActivity;
        public override void init()
        {
            
        }

        public override void OpenAd(string adName)
        {
            Singleton<AndroidBridge>.Instance.CallFun("openAd", new object[] { adName });
        }

        [System.Obsolete("此方法已过时")]
        public override void OpenAd(string adName, int width, int height, int x, int y)
        {
            // This obsolete overload calls the same Java method as OpenYsAd but passes only five
            // arguments. OpenYsAd appends a sixth argument of 1.
            Singleton<AndroidBridge>.Instance.CallFun("openYsAd", new object[] { adName, width, height, x, y });
        }

        public override void OpenYsAd(string adName, int width, int height, int x, int y)
        {
            Singleton<AndroidBridge>.Instance.CallFun("openYsAd", new object[] { adName, width, height, x, y,1 });
        }

        public override void CloseAd(string adName)
        {
            Singleton<AndroidBridge>.Instance.CallFun("closeAd", new object[] { adName });
        }

        public override bool IsAdReady(string adName)
        {
            // Readiness, level gating and position parameters are decided on the Java side.
            // Nothing is cached here, so every call crosses the bridge.
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isAdReady", new object[] { adName });
        }

        public override bool IsAdBeOpenInLevel(string adName, int level)
        {
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isAdBeOpenInLevel", new object[] { adName,level });
        }

        public override string GetAdPositionParam(string adName, string param)
        {
            return Singleton<AndroidBridge>.Instance.CallFun<string>("getAdPositionParam",new object[] { adName,param });
        }


        public override bool IsAdTypeExist(string adName)
        {
            return Singleton<AndroidBridge>.Instance.CallFun<bool>("isAdTypeExist",new object[] { adName });
        }

        public override int GetVideoLimitOpenNum()
        {
            // Uses the argument-less bridge overload, and the count comes straight from the Java
            // side.
            return Singleton<AndroidBridge>.Instance.CallFun<int>("getVideoLimitOpenNum");
        }
    }
}
