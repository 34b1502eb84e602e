/*
 * Static values shared program-wide, such as the device id sent with server calls.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public static MonoBehaviour mono;
    public static SceneManager scene;
    public static string deviceId;
    public static string country;
}
