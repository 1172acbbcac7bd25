/*
 * Ad back end that works without a platform SDK. Every ad reports ready, and while IsSimulated is
 * set, OpenAd reports success to ADManager within the same call, with an empty tradeId. Closing
 * and positioned ads do nothing.
 */
using UnityEngine;

namespace Obdatec
{
    internal class ADPc : ADBase
    {
        public static bool IsSimulated = true;

        public static BannerDPS BannerDp = BannerDPS.DP_100;
        public override void OpenAd(string adName)
        {
            // Simulated on a player: the ad counts as watched, answered as the SDK answers (positionName#result#ecpm#sid#agentName#openType#tradeId).
            if (IsSimulated)
                ADManager.Instance.VideoCallBack(adName + "#true#0#pc#pc#video#");
        }

        public override bool IsAdReady(string adName)
        {
            return true;
        }

        public override void CloseAd(string adName)
        {
            
        }

        public override void OpenYsAd(string adName, int width, int height, int x, int y)
        {
            
        }
    }
}
