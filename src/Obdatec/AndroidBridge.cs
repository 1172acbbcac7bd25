/*
 * Routes calls from C# into Java code on Android through Unity's JNI wrappers, held as a
 * singleton. Initialisation looks up a bridge class for static calls and the current activity for
 * instance calls. Each CallFun variant prefers the static class and falls back to the activity,
 * while each CallActivityFun variant targets only the activity.
 */
using System;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec {
    public class AndroidBridge : Singleton<AndroidBridge> {
        private AndroidJavaObject curActivity;
        private AndroidJavaClass androidBridgeClass;

        public AndroidBridge() {
        }

        public override void OnSingletonInit() {
            // If the bridge class cannot be constructed, the warning is logged, the field stays
            // null and every CallFun call goes to the activity instance instead.
            try {
                androidBridgeClass = new AndroidJavaClass("com.jalnolia.game.AndroidBridge");
            } catch (Exception) {
                Debug.LogWarning("AndroidBridge:OnsingletonInit can't find 'com.jalnolia.game.AndroidBridge'");
            }

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The activity is read from the static currentActivity field of Unity's player class;
            // initialisation throws rather than completing without one.
            curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (curActivity == null) {
                throw new Exception("AndroidManger curActivity is null !");
            }
        }


        #region 以下接口通用
        /// <summary>
        /// There is no null check on curActivity here, so the fallback relies on OnSingletonInit
        /// having obtained the activity.
        /// </summary>
        internal void CallFun(string funName) {
            if (androidBridgeClass != null) {
                androidBridgeClass.CallStatic(funName);
            } else {
                curActivity.Call(funName);
            }
        }

        /// <summary>
        /// Unlike CallFun, this skips the call silently when no activity is held.
        /// </summary>
        public  void CallActivityFun(string funName) {
            if (curActivity != null) {
                curActivity.Call(funName);
            }
        }

        internal void CallFun(string funName, params object[] args) {
            if (androidBridgeClass != null) {
                androidBridgeClass.CallStatic(funName, args);
            } else {
                 curActivity.Call(funName, args);
            }
           
        }

        public void CallActivityFun(string funName, params object[] args) {
            if (curActivity != null) {
                curActivity.Call(funName, args);
            } 
        }

        /// <summary>
        /// Returns the Java result converted to ReturnType; CoreAndroid uses this with string, bool
        /// and int.
        /// </summary>
        public ReturnType CallFun<ReturnType>(string funName, params object[] args) {
            if (androidBridgeClass != null) {
                return androidBridgeClass.CallStatic<ReturnType>(funName, args);
            } else {
                return curActivity.Call<ReturnType>(funName, args);
            }
            
        }

        public ReturnType CallActivityFun<ReturnType>(string funName, params object[] args) {
            if (curActivity != null) {
                return curActivity.Call<ReturnType>(funName, args);
            }
            // Without an activity the caller gets default(ReturnType), which is null for strings,
            // false for bool and 0 for int.
            return default(ReturnType);
        }


        #endregion

    }
}
