/*
 * Runs a sideways-paged gate selector. A mouse drag counts only if it starts inside the screen
 * rectangle between two marker transforms, and it moves the static page index within 0 to 7. Each
 * accepted move first refreshes the header texts from saved unlock flags and the page. It then
 * raises BottomPointSelect, spawns a gate-group prefab under the object tagged "SelectGate",
 * slides it in and sends the earlier groups out. Start must run before any input, because it
 * caches the camera and the corner points the hit test uses. scrollIndex is static, so it keeps
 * its value between instances unless another script resets it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class ScrollGate : MonoBehaviour {


    public Text titleText;
    public Text totalStars;
    public Text currentStars;
    /// <summary>
    /// Easing curve for the incoming group's slide toward world X 0.
    /// </summary>
    public AnimationCurve anim;
    /// <summary>
    /// Two anchors: a forward page enters at [1] and old groups leave toward [0]; a backward page
    /// does the reverse.
    /// </summary>
    public Transform[] movePos;
    public GameObject gateGroupObj;
    /// <summary>
    /// Set by TextChange to half the page index (0 to 3); UIGateMove reads it as the leading digit
    /// of its level numbers.
    /// </summary>
    public int currentLevelFirstNum;
    /// <summary>
    /// Current page, kept from 0 to 7 by PCInput; UIGateMove and UIGateCornerChange read it.
    /// </summary>
    public static int scrollIndex = 0;
    /// <summary>
    /// This marker and RightDownRectMask span the drag area; Start converts both to screen points.
    /// </summary>
    public Transform leftUpRectMask;
    public Transform RightDownRectMask;

    [HideInInspector]
    public List<GameObject> groupList;


    private Vector2 startScreenPos;
    private Vector2 endScreenPos;
    private float mouseX;
    private bool leftOrRight;
    /// <summary>
    /// Set only when the press starts inside the drag area, so a release from a drag that began
    /// elsewhere is ignored.
    /// </summary>
    private bool isClickLevelTex;

    private Vector3 leftUp;
    private Vector3 rightDown;
    private Camera uiCamera;


    /// <summary>
    /// Assigned in Awake, so the most recently awoken instance wins; UIGateMove reads
    /// currentLevelFirstNum through it.
    /// </summary>
    public static ScrollGate instance;




    /// <summary>
    /// Raised with the new page index before each group is spawned; UIGateSelectPoint listens to
    /// it.
    /// </summary>
    public static event Action<int> BottomPointSelect;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Needs an object tagged "GuiCamera" that has a Camera component.
        uiCamera = GameObject.FindWithTag("GuiCamera").GetComponent<Camera>();
        // The hit test assumes that, in screen space, this point has the smaller x and larger y
        // than rightDown.
        leftUp = uiCamera.WorldToScreenPoint(leftUpRectMask.transform.position);
        rightDown = uiCamera.WorldToScreenPoint(RightDownRectMask.transform.position);

        startScreenPos = new Vector2();
        endScreenPos = new Vector2();

        // The first page enters from the same anchor as a forward swipe.
        float startPosition = movePos[1].localPosition.x;
        OpenGateGroup(scrollIndex, startPosition, true);

    }

    void Update()
    {
        PCInput();
    }

    void PCInput()
    {
       
        if (Input.GetMouseButtonDown(0))
        {
            startScreenPos = Input.mousePosition;
            float mouseX = startScreenPos.x;
            float mouseY = startScreenPos.y;
            // Strict bounds: with leftUp (100,600) and rightDown (900,200), a press at (500,400)
            // is accepted and one at (100,400) is not.
            if (mouseX < rightDown.x && mouseY> rightDown.y && mouseX > leftUp.x && mouseY < leftUp.y)
            {
                isClickLevelTex = true;
            }
        }

        if (Input.GetMouseButtonUp(0) && isClickLevelTex )
        {
            isClickLevelTex = false;
            // A tap on an unlocked level sets this flag, so that release does not also turn the
            // page.
            if (UIGateMove.isClick)
            {
                return;
            }
            endScreenPos = Input.mousePosition;
            float deltX = Mathf.Abs(endScreenPos.x - startScreenPos.x);

        
            // Horizontal movement under 50 pixels counts as a tap: 30 px is ignored, 60 px pages.
            if (deltX < 50)
            {
                return;
            }

 
            // Dragging toward the left moves to the next page.
            if (startScreenPos.x > endScreenPos.x)
            {

                scrollIndex++;
                // At the last page 7 the increment gives 8, which is undone, and no group is
                // spawned.
                if (scrollIndex == 8)
                {
                    scrollIndex = 7;
                    return;
                }
                // Tells ClearGroup which anchor the outgoing groups head for.
                leftOrRight = true;
                float startPos = movePos[1].localPosition.x;
                OpenGateGroup(scrollIndex, startPos, true);
            }
            else if (startScreenPos.x < endScreenPos.x)
            {

                scrollIndex--;
                // At page 0 the decrement gives -1, which is undone, and nothing is spawned.
                if (scrollIndex == -1)
                {
                    scrollIndex = 0;
                    return;
                }
                leftOrRight = false;
                float startPos = movePos[0].localPosition.x;
                OpenGateGroup(scrollIndex, startPos, true);
            }
        }
    }

  
    /// <summary>
    /// Refreshes the texts and dots, then parents a new group under the "SelectGate" object at the
    /// given local X. When isScroll is true it clears the old groups and fades and slides the new
    /// one in.
    /// </summary>
    void OpenGateGroup(int index,float startPosition,bool isScroll)
    {
        TextChange(index);
        PointSelcetGate(index);
        GameObject obj = Instantiate(gateGroupObj) as GameObject;
        RectTransform rect = obj.GetComponent<RectTransform>();
        // If the tagged parent is not present, it opens the GatePanel dialog and searches again.
        GameObject selectGate = GameObject.FindWithTag("SelectGate");
        if (selectGate == null)
        {
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, false);
            selectGate = GameObject.FindWithTag("SelectGate");
        }
        rect.SetParent(selectGate.transform);

        rect.sizeDelta = new Vector2(0, 0);
        obj.transform.localPosition = new Vector3(startPosition, 0, 0);
        obj.transform.localScale = Vector3.one;
        # region 为正常滑动
        if (isScroll)
        {
            // Old groups are cleared before the new one is added, so the new group is not swept
            // out with them.
            ClearGroup();
            obj.GetComponent<CanvasGroup>().alpha = 0.5f;
            // Tweens world X (not local X) to 0 over 0.7 s while alpha rises from 0.5 to 1.
            obj.transform.DOMoveX(0, 0.7f).SetEase(anim);
            obj.GetComponent<CanvasGroup>().DOFade(1, 0.7f).SetEase(Ease.Linear);

        }     
        #endregion

        else
        {
            obj.transform.localScale = Vector3.one;
        }
        // Registered only after clearing, so the next page change removes it.
        groupList.Add(obj);
      
    }

    void ClearGroup()
    {
        // Uses the anchors' world positions, because DOMoveX tweens world X.
        float endPosition = 0;
   
            if (leftOrRight)
            {
                endPosition = movePos[0].position.x;
            }
            else
            {
                endPosition = movePos[1].position.x;
            }

            foreach (var childObj in groupList)
            {
                // Each group is destroyed only when its 0.5 s move finishes, even though the list
                // is emptied at once.
                childObj.transform.DOMoveX(endPosition, 0.5f).SetEase(Ease.OutCirc).OnComplete(() => {
                    Destroy(childObj);
                });
                // The 0.3 s fade ends before the 0.5 s move, so groups are invisible before they
                // are destroyed.
                childObj.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetEase(Ease.OutCubic);

                
            }       

        groupList.Clear();

     
    }

    void TextChange(int num)
    {
        currentStars.text = GetSaveData.totalStar.ToString();
        int totalLevelNum = 0;
        // Sums the Level_1 to Level_40 unlock flags, with 0 for any key not yet saved.
        for (int i = 1; i < 41; i++)
        {
            totalLevelNum += PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }

        // The total text is 15 × ceil(levelNum / 5), capped at 120. For example, 12 unlocked gives
        // levelNum 13, which falls in the 11 to 15 band and shows "45".
        int levelNum = totalLevelNum + 1;
        if (levelNum <= 5)
        {
            totalStars.text = "15";
        }
        else if (5 < levelNum && levelNum <= 10)
        {
            totalStars.text = "30";
        }

        else if (10 < levelNum && levelNum <= 15)
        {
            totalStars.text = "45";
        }

        else if (15 < levelNum && levelNum <= 20)
        {
            totalStars.text = "60";
        }

        else if (20 < levelNum && levelNum <= 25)
        {
            totalStars.text = "75";
        }

        else if (25 < levelNum && levelNum <= 30)
        {
            totalStars.text = "90";
        }

        else if (30 < levelNum  && levelNum <= 35)
        {
            totalStars.text = "105";
        }

        else
        {
            totalStars.text = "120";
        }

        // Pairs of pages share a title, and currentLevelFirstNum becomes num / 2. Any value
        // outside 0 to 7 leaves both unchanged.
        switch (num)
        {
            case 0:
            case 1:
                titleText.text = UILocalization.instance.Get("Message/CANYON");
                currentLevelFirstNum = 0;
                break;
            case 2:
            case 3:
                titleText.text = UILocalization.instance.Get("Message/CLIFF");
                currentLevelFirstNum = 1;
                break;
            case 4:
            case 5:
                titleText.text = UILocalization.instance.Get("Message/JUNGLE");
                currentLevelFirstNum = 2;
                break;
            case 6:
            case 7:
                titleText.text = UILocalization.instance.Get("Message/VOLCANO");
                currentLevelFirstNum = 3;
                break;
        }


    }

    public void PointSelcetGate(int num)
    {
        if (BottomPointSelect != null)
            BottomPointSelect(num);
    }


    /// <summary>
    /// Follows a single touch and only logs the swipe direction when it ends; it does not change
    /// scrollIndex or spawn groups.
    /// </summary>
    void MobileInput()
    {
        if (Input.touchCount <= 0)
            return;

        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == UnityEngine.TouchPhase.Began)
            {
                startScreenPos = Input.touches[0].position;
            }
            else if (Input.touches[0].phase == UnityEngine.TouchPhase.Moved)
            {
                mouseX = Input.touches[0].deltaPosition.x;
            }

            if (Input.touches[0].phase == TouchPhase.Ended
              && Input.touches[0].phase != TouchPhase.Canceled)
            {
                endScreenPos = Input.touches[0].position;

                if (startScreenPos.x > endScreenPos.x)
                {
                    Logger.Log("Left........");
        

                }
                else
                {

                    Logger.Log("Right.......");

                }
            }
        }
    }

}
