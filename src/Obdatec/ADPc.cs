using UnityEngine;

namespace Obdatec
{
    internal class ADPc : ADBase
    {
        public static bool IsSimulated = true;

        public static BannerDPS BannerDp = BannerDPS.DP_100;
        public override void OpenAd(string adName)
        {
        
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
