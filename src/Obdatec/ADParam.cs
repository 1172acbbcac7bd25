/*
 * Holds the fields parsed from an ad result string and reads them by key, returning an empty
 * string for any absent key. ADResult is defined here as well. GetResult yields only Success or
 * Failed; NotReady comes from ADManager.OpenAd.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ADResult{
    Success,
    Failed,
    NotReady
}
namespace Obdatec
{
public class ADParam
{
    private Dictionary<string, string> mDict;

    internal ADParam(Dictionary<string, string> dicts)
    {
        mDict = dicts;
    }

    public string GetValue(string key)
    {
        if (!mDict.ContainsKey(key))
        {
            return "";
        }

        return mDict[key];
    }

    public string GetPositionName()
    {
        return GetValue("positionName");
    }

    public ADResult GetResult()
    {
        string result = GetValue("result");

        // An empty value means Failed. Otherwise Convert.ToBoolean accepts "true" or "false" in
        // any letter case and throws FormatException for any other text.
        if (result.Length > 0 && System.Convert.ToBoolean(result))
        {
            return ADResult.Success;
        }
        else
        {
            return ADResult.Failed;
        }
    }

    public int GetEcpm()
    {
        string value = GetValue("ecpm");
        // An empty value gives 0, while non-numeric text makes Convert.ToInt32 throw.
        if (value.Length > 0)
        {
            return System.Convert.ToInt32(value);
        }else
        {
            return 0;
        }
    }

    public string GetSid()
    {
        return GetValue("sid");
    }

    public string GetAgentName()
    {
        return GetValue("agentName");
    }

    public string GetOpenType()
    {
        return GetValue("openType");
    }

    public string GetTradeId()
    {
        return GetValue("tradeId");
    }

    public override string ToString()
    {
        // Builds "{key: value, key: value}" in the dictionary's enumeration order, with no comma
        // before the first pair.
        string str = "{";
        int i = 0;
        foreach (KeyValuePair<string, string> kv in mDict)
        {
            if (i > 0)
            {
                str += ", ";
            }

            str += string.Format("{0}: {1}", kv.Key, kv.Value);
            i++;
        }

        str += "}";
        return str;
    }
}
}
