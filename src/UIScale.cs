/*
 * Enlarges this element by scaleMultiply when it is clicked, and restores it 0.5 seconds after the
 * last click, or at once when it is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class UIScale : MonoBehaviour, IPointerClickHandler {
    public float scaleMultiply=1.3f;
    RectTransform trans;
    /// <summary>
    /// Counts clicks whose delay is still running; only the first scales up, and only the last one
    /// to finish resets. Example: clicks at 0 and 0.3 seconds keep it enlarged until 0.8 seconds.
    /// </summary>
    int addNum =0;
    void Start()
    {
       trans = GetComponent<RectTransform>();
    }

    public void OnPointerClick(PointerEventData data)
    {
        ScaleDaly();
    }

    private void ScaleDaly()//缩放延迟
    {
        addNum++;
        if (addNum == 1)
            trans.localScale = Vector3.one * scaleMultiply;
       StartCoroutine(DalyTime());
    }
    private IEnumerator DalyTime()//延迟时间
    {
        yield return new WaitForSeconds(0.5f);
        addNum--;
        if (addNum == 0)
            trans.localScale = Vector3.one;
    }
    void OnDisable()
    {
        StopAllCoroutines();
        addNum = 0;
        transform.localScale = Vector3.one;
    }
}
