/*
 * A page indicator dot. While enabled it listens to ScrollGate.BottomPointSelect and shows
 * changeImage[1] when its pointNum matches the new page, otherwise changeImage[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGateSelectPoint : MonoBehaviour {

    public int pointNum;
    Image selfImage;
    public Sprite[] changeImage;

    void Start()
    {
        selfImage = GetComponent<Image>();
    }

	void OnEnable()
    {
        ScrollGate.BottomPointSelect += ChangePointImage;
    }
    
    void OnDisable()
    {
        ScrollGate.BottomPointSelect -= ChangePointImage;
    }

    void ChangePointImage(int scrollNum)
    {
        if(pointNum == scrollNum)
        {
            // Fetches the Image on each call, so it works even if the event fires between OnEnable
            // and Start.
            GetComponent<Image>().sprite = changeImage[1];
        }
        else 
        {
            GetComponent<Image>().sprite = changeImage[0];
        }
    }
}
