/*
 * Abstract base for platform ad back ends. Every member is virtual with a permissive default, so
 * ADManager can call any member on a subclass that overrides only part of them.
 */
using UnityEngine;

namespace Obdatec
{
public abstract class ADBase 
{
   
    public virtual void init()
    {
        
    }

    public virtual void OpenAd(string adName)
    {
        
    }
    
    [System.Obsolete("此方法已过时")]
    public virtual void OpenAd(string adName, int width, int height, int x, int y)
    {
        
    }

    public virtual void OpenYsAd(string adName, int width, int height, int x, int y)
    {
        
    }

    public virtual void CloseAd(string adName)
    {
        
    }

    /// <summary>
    /// The defaults report ready, allowed in any level and existing. They also give an empty
    /// parameter string and a video limit of 0.
    /// </summary>
    public virtual bool IsAdReady(string adName)
    {
        return true;
    }
    
    public virtual bool IsAdBeOpenInLevel(string adName, int level)
    {
        return true;
    }

    public virtual string GetAdPositionParam(string adName, string param)
    {
        return "";
    }

    public virtual bool IsAdTypeExist(string adType)
    {
        return true;
    }

    public virtual int GetVideoLimitOpenNum()
    {
        return 0;
    }
   
}

}
