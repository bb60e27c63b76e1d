/*
 * Relays a named message to the Canvas components on this object, so any script on them or below
 * them that has a method of that name is called.
 */
using UnityEngine;

public class CanvasRoot : MonoBehaviour {
    private static Canvas[] mRoots;

    void Awake() {
        // This is static and overwritten by each CanvasRoot that wakes, so only the last one's
        // canvases receive broadcasts. GetComponents looks only on this object, but
        // BroadcastMessage still reaches every child.
        mRoots = GetComponents<Canvas>();
    }

    /// <summary>
    /// Send a notification to all listening objects.
    /// </summary>

    public static void Broadcast(string funcName) {
        // Before any Awake, mRoots is null and the call does nothing; DontRequireReceiver keeps
        // objects without the method from logging errors.
        if (mRoots != null) {
            for (int i = 0, imax = mRoots.Length; i < imax; ++i) {
                Canvas go = mRoots[i];
                if (go != null) go.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Send a notification with a parameter to all listening objects.
    /// </summary>
    
    public static void Broadcast(string funcName, object param) {
        // A null param is refused with a logged error, and nothing is sent.
        if (param == null) {
            Logger.LogError("SendMessage is bugged when you try to pass 'null' in the parameter field. It behaves as if no parameter was specified.");
        } else if (mRoots != null) {
            for (int i = 0, imax = mRoots.Length; i < imax; ++i) {
                Canvas go = mRoots[i];
                if (go != null) go.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
