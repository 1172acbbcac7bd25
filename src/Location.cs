using UnityEngine;
using System;
public class Location
{
    [Serializable]
    public class LocationInfo
    {
        public string address;
        public LocationContent content;
        public int status;
    }

    [Serializable]
    public class LocationContent
    {
        public string address;
        public LocationAddressDetail address_detail;
        public LocationPoint point;
    }

    [Serializable]
    public class LocationAddressDetail
    {
        public string city;
        public int city_code;
        public string district;
        public string province;
        public string street;
        public string street_number;
    }

    [Serializable]
    public class LocationPoint
    {
        public string x;
        public string y;
    }

    public static LocationInfo info;

    public static void GetLocationInfo()
    {
#if  UNITY_IOS || UNITY_ANDROID || UNITY_IPHONE
        Utils.This.LoadWebText("https://api.map.baidu.com/location/ip?ak=YOUR_BAIDU_AK&coor=bd09ll", onGetText);
#endif
    }

    static void onGetText(string txt)
    {
        Debug.Log("GetLocationInfo response: " + txt);
        info = JsonUtility.FromJson<LocationInfo>(txt);
    }
}
