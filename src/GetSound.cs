using UnityEngine;

public class GetSound : MonoBehaviour {
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start () {
        if(bInitlize)
        {
            UnityHelper.Unity_GetMute();
            bInitlize = false;
        }
    }


    private static bool bInitlize=true;
    
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update () {


    }
}
