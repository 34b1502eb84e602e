/*
 * Holds analytics settings as public strings editable in the inspector; the class has no methods.
 */
using UnityEngine;

/// <summary>
/// 解析用クラス
/// </summary>
public class Analytics : MonoBehaviour
{
    public string uacode = "UA-00000000-0";
    public string domain = "www.game-analytics.example";
    public string applicationName = "707_DragonJewels_iOS";
    /// <summary>
    /// Empty by default.
    /// </summary>
    public string registerViewName = string.Empty;

}
