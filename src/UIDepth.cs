/*
 * Sets this object's draw order once at Start on the "UI" sorting layer. For UI it adds a Canvas
 * if needed and turns on overrideSorting. Otherwise it gives the order to every active Renderer on
 * this object and its children.
 */
using UnityEngine;

//用来实现渲染层次
public class UIDepth : MonoBehaviour
{
    public int order;

    //是否为UI  否则为场景组件
    public bool isUI = true;
    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            // Without overrideSorting, a nested Canvas takes its parent's order and sortingOrder
            // has no effect.
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
            canvas.sortingLayerName = "UI";
        }
        else
        {
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach (var item in rs)
            {
                item.sortingOrder = order;
                item.sortingLayerName = "UI";
            }
        }
    }
}
