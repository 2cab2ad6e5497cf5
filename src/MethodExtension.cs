/*
 * Extension helpers for fetching or attaching a component, and for taking the text after a
 * separator's last occurrence.
 */
using UnityEngine;


public static class MethodExtension
{
    public static T GetOrAddComponent<T>(this GameObject go) where T : UnityEngine.Component
    {
        T component = go.GetComponent<T>();
        // A missing component leads to AddComponent, so the caller gets an attached instance
        // either way.
        if (null == component) {
        	component = go.AddComponent<T>();
        }
        return component;
    }
    /// <summary>
    /// 指定した文字列で区切った最後の部分を返す
    /// </summary>
    /// <param name="str">処理するstr</param>
    /// <param name="value">区切り文字</param>
    /// <returns></returns>
    public static string GetSubString(this string str, string value) {
        string resultStr = string.Empty;
        int index = str.LastIndexOf(value);
        // With no match the whole string comes back; "Prefab/Coin" with "/" gives "Coin".
        if (index < 0) {
        	resultStr = str;
        }
        else {
        	resultStr = str.Substring(index + 1);
        }
        return resultStr;
    }
}
