/*
 * Routes game ad requests to the platform back end held in mInterface and delivers results to
 * per-position callbacks. OpenAd checks readiness, registers the caller's callback under the ad
 * name and opens the ad. The back end later reports through VideoCallBack with a '#'-separated
 * string, which is parsed into an ADParam and fires, then clears, that position's callbacks. The
 * OpenYsAd overloads turn a UI RectTransform into pixel size and top-left offset for a native ad.
 * OpenYsAdWhenReady keeps one polling coroutine per position, which CloseAd can stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{

    public class ADManager : MonoSingleton<ADManager,ADBase>, SingletonInterface<ADManager>
    {
        /// <summary>
        /// Receives the outcome and the parsed result fields. param is null when OpenAd answers
        /// NotReady without opening anything.
        /// </summary>
        public delegate void ADCallback(ADResult result, ADParam param);

        /// <summary>
        /// Pending callbacks keyed by position name. An entry exists only between an OpenAd call
        /// that has a callback and the matching VideoCallBack.
        /// </summary>
        private Dictionary<string, ADCallback> callFunDt = new Dictionary<string, ADCallback>();

        //ExecuteWhenAdReady dictionary
        private Dictionary<string, IEnumerator> ysEnumDics = new Dictionary<string, IEnumerator>();
        
        public void init()
        {
            // Creates the Android back end only when no implementation is set yet, so repeated
            // init calls keep the first one.
            if (mInterface == null)
            {
                
                mInterface = new ADAndroid();
                mInterface.init();

            }
        }

        /// <summary>
        /// A single click listener. Registering a new one replaces the earlier one.
        /// </summary>
        private System.Action<string> adClickFun = null;

        private void AddCallBackFun(string positionName, ADCallback callBackFun)
        {
            if (callBackFun == null)
            {
                throw new System.Exception("AddCallBackFun callBackFun is null !");
            }

            // Callbacks for one position are combined into a multicast delegate. Two OpenAd calls
            // on the same position before its result arrives therefore both receive that one
            // result.
            if (callFunDt.ContainsKey(positionName))
            {
                callFunDt[positionName] += callBackFun;
            }
            else
            {
                callFunDt.Add(positionName, callBackFun);
            }
        } 

        public void OpenAd(string adName, ADCallback callBackFun = null)
        {
            Debug.Log("ADManger OpenAd : "+adName);
            // A not-ready ad never reaches the back end. The callback is answered at once with
            // NotReady, and sound is left unmuted.
            if (!IsAdReady(adName))
            {
                if (callBackFun != null)
                {
                    callBackFun(ADResult.NotReady, null);
                }
                return;
            }

            if (callBackFun != null)
            {
                // Sound is muted only when a callback is registered. VideoCallBack restores sound
                // only for positions that have a callback entry.
                Sound.SoundMute();
                
                AddCallBackFun(adName, callBackFun);
            }
            mInterface.OpenAd(adName);
        }

        
        //计算当前rect，并返回当前child的rootCanvas
        private Canvas findRootCanvas(RectTransform rect) {
            // Walks up the parent chain to the first object with a Canvas and returns that
            // canvas's rootCanvas. It returns null if rect is null, or if no ancestor carrying a
            // RectTransform has a Canvas.
            if (rect == null)
            {
                return null;
            }
            Canvas canvas = rect.GetComponent<Canvas>();
            if (canvas)
            {
                return canvas.rootCanvas;
            }
            if (rect.parent)
            {
                return findRootCanvas(rect.parent.GetComponent<RectTransform> ());
            }
            
            return null;
        }
        
        /// <summary>
        /// Measures rect against its root canvas and writes its size and a top-left-origin offset,
        /// all in rect's local units. When no root canvas is found it returns early, and every
        /// output keeps the value passed in.
        /// </summary>
        private void ConvertNativeParam(RectTransform rect,ref float x,ref float y,ref float width,ref float height,ref float winWidth,ref float winHeight)
        {
            Canvas rootCanvas = findRootCanvas(rect);
            if (rootCanvas == null)
            {
                return;
            }
            RectTransform winRect = rootCanvas.GetComponent<RectTransform> ();
            // A temporary rect anchored at the canvas's bottom-left corner, with the canvas's
            // size, stands for the whole canvas area. This lets the canvas bounds be expressed in
            // rect's space.
            RectTransform virtualRect = new GameObject("temp", typeof(RectTransform)).GetComponent<RectTransform>();
            virtualRect.SetParent(winRect);
            virtualRect.pivot = new Vector2(0,0);
            virtualRect.anchorMin = new Vector2(0,0);
            virtualRect.anchorMax = new Vector2(0,0);
            virtualRect.anchoredPosition = new Vector2(0,0);
            virtualRect.localScale = Vector3.one;
            virtualRect.sizeDelta = winRect.sizeDelta;
            Bounds childBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rect,rect);

            // These are the bounds of the canvas-sized rect in rect's local space. Both bounds
            // share that space, so differences between them give the offset.
            Bounds winChildBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rect,virtualRect);
            GameObject.Destroy(virtualRect.gameObject);
            
            winWidth = winChildBounds.size.x;
            winHeight = winChildBounds.size.y;
            
            width = childBounds.size.x;
            height = childBounds.size.y;
            
            // x is measured from the canvas's left edge, and y downward from its top edge. Example
            // at unit scale: on a 1080x1920 canvas, a 400x200 rect whose left edge is 100 from the
            // left and whose top edge is 300 below the top gives x=100, y=300, width=400,
            // height=200, winWidth=1080 and winHeight=1920.
            x = childBounds.min.x - winChildBounds.min.x;
            y = winChildBounds.max.y - childBounds.max.y;

            Debug.Log($"ConvertNativeParam: width:{width} height:{height} x:{x} y:{y} winWidth:{winWidth} winHeight:{winHeight}");
            
            
        }

        [System.Obsolete("current func is obsoleted ,please use openYsAd instead")]
        public void OpenNativeAd(RectTransform rect, string adName  ="yuans")
        {
            float width = 0;
            float height = 0;
            float x = 0;
            float y = 0;
            float winWidth = 0;
            float winHeight = 0;
            ConvertNativeParam(rect,ref x,ref y,ref width,ref height,ref winWidth,ref winHeight);

            OpenAd(adName,width,height,x,y,winWidth,winHeight);
        }

        [System.Obsolete("current func is obsoleted ,please use OpenYsAd instead")]
        public void OpenAd(string adName, float width, float height, float x, float y, float winSizeW, float winSizeH)
        {
            Debug.Log(string.Format("winSizeW:{0} winSizeH:{1}", winSizeW, winSizeH));
            
            // Uses the same canvas-to-pixel scaling as the float OpenYsAd, but ends in the
            // obsolete pixel OpenAd.
            float widthRatio = Screen.width / winSizeW;
            float heightRatio = Screen.height / winSizeH;

            float w = width * widthRatio;
            float h = height * heightRatio;
            float refX = x * widthRatio;
            float refY = y * heightRatio;
            
            
           

            Debug.Log(string.Format(" w: {0}  h:{1}  x:{2}  y:{3}, {4},{5}",(int)w,(int)h,(int)refX,(int)refY, Screen.width,Screen.height));
            OpenAd(adName, (int)w, (int)h, (int)refX, (int)refY);
            
        }

        public void OpenYsAd(RectTransform rect, string adName = "yuans")
        {
            float width = 0;
            float height = 0;
            float x = 0;
            float y = 0;
            float winWidth = 0;
            float winHeight = 0;
            ConvertNativeParam(rect,ref x,ref y,ref width,ref height,ref winWidth,ref winHeight);
            OpenYsAd(adName,width,height,x,y,winWidth,winHeight);
        }

        public void OpenYsAd(string adName, float width, float height, float x, float y, float winSizeW, float winSizeH)
        {
            Debug.Log(string.Format("winSizeW:{0} winSizeH:{1}", winSizeW, winSizeH));
            
            // The ratios map canvas units to screen pixels. Continuing the example on a 720x1280
            // screen, both ratios are about 0.667, so after the int casts truncate, w=266, h=133,
            // x=66 and y=200.
            float widthRatio = Screen.width / winSizeW;
            float heightRatio = Screen.height / winSizeH;

            float w = width * widthRatio;
            float h = height * heightRatio;
            float refX = x * widthRatio;
            float refY = y * heightRatio;
            
            
            Debug.Log(string.Format("openYsAd: w: {0}  h:{1}  x:{2}  y:{3}, {4},{5}",(int)w,(int)h,(int)refX,(int)refY, Screen.width,Screen.height));
            OpenYsAd(adName, (int)w, (int)h, (int)refX, (int)refY);

        }
        //pixel-world convert
        [System.Obsolete("此方法已过时，请使用OpenYsAd替代")]
        public void OpenAd(string adName, int pxWidth, int pxHeight,
            int pxX, int pxY)
        {
            mInterface.OpenAd(adName,pxWidth,pxHeight,pxX,pxY);
        }

        public void OpenYsAd(string adName, int pxWidth, int pxHeight,
            int pxX, int pxY)
        {
            mInterface.OpenYsAd(adName,pxWidth,pxHeight,pxX,pxY);
        }
        
        public void CloseAd(string adName)
        {
            Debug.Log("ADManger CloseAd : "+adName);

            // Any pending OpenYsAdWhenReady poll for this position is stopped first, so closing
            // before the ad becomes ready keeps it from opening later.
            if (ysEnumDics.ContainsKey(adName))
            {
                StopCoroutine(ysEnumDics[adName]);
                ysEnumDics.Remove(adName);
            }
            mInterface.CloseAd(adName);
        }

        
        public bool IsAdReady(string adName)
        {
            // In the Windows editor, readiness is reported as true without asking the back end.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                return true;
            }
            return mInterface.IsAdReady(adName);
        }

        public bool IsAdBeOpenInLevel(string adName, int level)
        {
            return mInterface.IsAdBeOpenInLevel(adName, level);
        }
        
        public void VideoCallBack(string param)
        {
            Debug.Log("adlog param = "+param);
            // Fields are '#'-separated and taken by position. Fields beyond the seven keys are
            // dropped, and missing trailing ones are simply absent, which ADParam reads as empty
            // strings.
            string[] strArray = param.Split(new char[] { '#' });
            string[] keys = new string[] { "positionName", "result", "ecpm", "sid","agentName","openType","tradeId" };
            Dictionary<string,string> dt = new Dictionary<string, string>();
            for (int i = 0; i < strArray.Length && i< keys.Length; ++i)
            {
                dt.Add(keys[i],strArray[i]);
            }

            ADParam ap = new ADParam(dt); 
            
            string positionName = ap.GetPositionName();
            ADResult result = ap.GetResult();
            // Results for positions without a registered callback are ignored, and sound is not
            // restored for them.
            if (!callFunDt.ContainsKey(positionName))
            {
                return;
            }
            Sound.SoundOpen();
            // The callbacks run once and the entry is then removed. A later result for the same
            // position needs a new registration through OpenAd.
            callFunDt[positionName](result ,ap);
            callFunDt[positionName] = null;
            callFunDt.Remove(positionName);
        }

        public string GetAdPositionParam(string positionName, string param)
        {
           return mInterface.GetAdPositionParam(positionName, param);
        }

        public bool IsAdTypeExist(string positionName)
        {
            return mInterface.IsAdTypeExist(positionName);
        }

        public int GetVideoLimitOpenNum()
        {
            return mInterface.GetVideoLimitOpenNum();
        }

        public void AdClicked(string positionName)
        {
            if (adClickFun != null)
            {
                adClickFun(positionName);
            }
        }

        public void RegisterAdClickedCallFun(System.Action<string> action)
        {
            adClickFun = action;
        }

        public void UnRegisterAdClickedCallFun()
        {
            adClickFun = null;
        }

        public IEnumerator ExecuteWhenAdReady(string positionName, System.Action callback)
        {
            // Polls readiness once per second through the singleton instance. The callback runs on
            // the first check that finds the ad ready, which can be the very first check.
            while (!Obdatec.Extend.MonoSingleton<Obdatec.ADManager, Obdatec.ADBase>.Instance.IsAdReady(positionName))
            {
                yield return new WaitForSeconds(1);
            }
            
            Debug.Log("ExecuteWhenAdReady callback");
            callback();
        }

         public void OpenYsAdWhenReady(RectTransform rect, string positionName)
        {
            // Only one pending poll per position is allowed. A second request is logged and
            // dropped until the first one opens the ad or CloseAd stops it.
            if (ysEnumDics.ContainsKey(positionName))
            {
                Debug.LogWarning("Don't open same positionName repeated!");
                return;
            }
            System.Collections.IEnumerator enumerator = ExecuteWhenAdReady(positionName, () =>
            {
                 OpenYsAd(rect, positionName);
                 // The entry is removed after opening, so the same position can be requested
                 // again.
                 if (ysEnumDics.ContainsKey(positionName))
                 {
                     ysEnumDics.Remove(positionName);
                 }

            });
            // The enumerator is stored before it starts, so CloseAd can find and stop it by
            // position name.
            ysEnumDics.Add(positionName,enumerator);
            StartCoroutine(enumerator);
        }

        public void OpenYsAdWhenReady(string positionName, float width, float height, float x, float y, float winSizeW, float winSizeH)
        {
            if (ysEnumDics.ContainsKey(positionName))
            {
                Debug.LogWarning("Don't open same positionName repeated!");
                return;
            }
            System.Collections.IEnumerator enumerator = ExecuteWhenAdReady(positionName, () =>
            {
                OpenYsAd(positionName, width, height, x, y, winSizeW, winSizeH);
                if (ysEnumDics.ContainsKey(positionName))
                {
                    ysEnumDics.Remove(positionName);
                }
            });
            ysEnumDics.Add(positionName,enumerator);
            StartCoroutine(enumerator);
        }
        
    }

    

}
