/*
 * Offers static logging calls for messages, warnings, errors and exceptions, each with an optional
 * Unity context object; as written, every call returns without reading its arguments.
 */
using UnityEngine;
using System;


public class Logger : MonoBehaviour
{
    /// <summary>
    /// Only Awake reads this flag, and Awake ends at once whether it is true or false.
    /// </summary>
    static bool bOnOff = true;

    // Use this for initialization
    public void Awake()
    {
        if (!bOnOff)
        {
            return;
        }
    }

    public static void Log(string info)
    {

    }

    public static void Log(string info, UnityEngine.Object obj)
    {

    }

    public static void LogWarning(string info)
    {

    }

    public static void LogWarning(string info, UnityEngine.Object obj)
    {

    }

    public static void LogError(string info)
    {

    }

    public static void LogError(string info, UnityEngine.Object obj)
    {

    }

    public static void LogException(System.Exception info)
    {

    }

    public static void LogException(System.Exception info, UnityEngine.Object obj)
    {

    }

}
