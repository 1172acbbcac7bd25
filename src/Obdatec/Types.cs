// The platform SDK layer's own small types, whose files did not ship.
using UnityEngine;

namespace Obdatec
{
    public enum PayStatus { PaySuccess, PayFail, PayCancel }

    public enum CDKeyState { Success, Used, Invalid }

    public enum DomainType { Normal, Test }

    public enum BannerDPS { DP_100 }

    public enum SurveyResState { Idle = 0, Loading, LoadFail, Loaded }

    /// <summary>A plain singleton that the Obdatec bridges bind to; OnSingletonInit runs once on first use.</summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                    mInstance.OnSingletonInit();
                }
                return mInstance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    /// <summary>Mutes the game's audio while an ad plays, and brings it back after.</summary>
    public static class Sound
    {
        public static void SoundMute()
        {
            AudioListener.pause = true;
        }

        public static void SoundOpen()
        {
            AudioListener.pause = false;
        }
    }

    public static class Sys
    {
        /// <summary>A child of parent by name, at any depth; null when there is none.</summary>
        public static Transform FindChild(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                    return child;
                Transform found = FindChild(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace Obdatec.Extend
{
    /// <summary>What every manager of the SDK layer offers, so that AssemblyCreate can set up its platform class.</summary>
    public interface SingletonInterface<T>
    {
        void init();
    }
}
