/*
 * Forwards analytics events to TjManager.Instance.TJCustomEvent after logging them, with overloads
 * for an event alone, one key and value, a dictionary, or extra key-value pairs.
 */
using System.Collections.Generic;
using Obdatec;
using Obdatec.Extend;
using UnityEngine; 

public class MD
{
    public static void AddMd(string eventId, string key = null, string value = null)
    {
        // Key with value sends a one-entry dictionary, key alone sends the key string, neither
        // sends the bare event; a value without a key matches no branch, so nothing is logged or
        // sent.
        if (key != null && value != null)
        {
            Debug.Log ("Md:eventId:" + eventId + "  key:" + key + "  value:" + value);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(key, value);
            TjManager.Instance.TJCustomEvent(eventId, dic);
        }
        else if (key != null && value == null)
        {
            Debug.Log ("Md:eventId:" + eventId + "  key:" + key);
            TjManager.Instance.TJCustomEvent(eventId, key);
        }
        else if (key == null && value == null)
        {
            Debug.Log ("Md:eventId:" + eventId);
            TjManager.Instance.TJCustomEvent(eventId);
        }
    }

    public static void AddMd(string eventId, Dictionary<string, string> map)
    {
        // Null or empty maps are dropped without a log line.
        if (map == null || map.Count < 1)
            return;
        
        List<string> tmp = new List<string> ();
        bool flag = false;
        // The loop walks a copy because it writes into map, which would break enumeration of the
        // dictionary itself; null values become "" in the caller's own dictionary, while tmp logs
        // the original pairs.
        foreach(KeyValuePair<string, string> kv in new List<KeyValuePair<string, string>>(map))
        {
            tmp.Add (kv.Key + ":" + kv.Value);
            if (kv.Value == null)
                map [kv.Key] = "";
            // A blank or whitespace key drops the whole event, logged as invalid.
            if (string.IsNullOrWhiteSpace (kv.Key))
                flag = true;
        }

        if (flag) {
            Debug.Log ("=======> [Invliad] Md " + eventId + " - " + string.Join (",", tmp));
            return;
        }
        Debug.Log ("=======> Md " + eventId + " - " + string.Join (",", tmp));
        TjManager.Instance.TJCustomEvent(eventId, map);
    }

    public static void AddMd(string eventId, string key, string val, params string[] keyValues)
    {
        string extraText = "";
        for(int i = 0; i < keyValues.Length; ++i)
        {
            if (i % 2 == 0)
                extraText += "  key:" + keyValues [i] + " ";
            else
                extraText += "  val:" + keyValues [i] + " ";
        }

        Debug.Log ("Md:eventId:" + eventId + "  key:" + key + "  val:" + val + " " + extraText);
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic[key] = val;
        if (keyValues != null)
        {
            // Pairs are read two at a time and Length/2 rounds down, so with three extras only the
            // first pair is sent; the third is logged but dropped, and a repeated key keeps its
            // last value.
            for (int i = 0, length = keyValues.Length / 2; i < length; ++i)
            {
                int subI = i * 2;
                dic[keyValues[subI]] = keyValues[subI + 1];
            }
        }
        TjManager.Instance.TJCustomEvent(eventId, dic);
    }
}
