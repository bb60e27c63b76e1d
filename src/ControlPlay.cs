/*
 * Runs the character select menu for the old character (index 0, "Player1") and the new one (index
 * 1, "Player2"). Start finds both players by name, restores the choice stored in
 * GameManager.SelectModel and highlights its button. A click is accepted only while the character
 * animator idles; it then highlights the button, plays music and a jump, and Update swaps the skin
 * material once the animator reaches JumpMushroom.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class ControlPlay : MonoBehaviour
{

    private GameObject objPlayer;
    private GameObject objPlayer1;
    private Animator _anims;
    private Animator _player1;
    private Animator _anims1; 
    private Animator _player;
    private AnimatorStateInfo stateinfo;
    private AnimatorStateInfo stateinfo1;
    public AnimationCurve animCurve;



    public GameObject btnSuo;


    private string _selectName;
    private bool _isOldRoleSelected;



    private StartPanel _startPanel;

    private Animator Ne;
    private Animator old;

    public Material OldMate;
    public Material NewMate;

    public SkinnedMeshRenderer characterMesh;

    private PlayerAnims _playani;

    private RectTransform _btnrect;
    private RectTransform _btnrect_new;

    private GameObject _btnOldParent;
    private GameObject _btnNewParent;
    private Image _btnoldImage;
    private Image _btnnewImage;
    public static event System.Action displaySuo;

    public static event System.Action OnJumpHighest;

    void Start()
    {
        _startPanel = transform.parent.parent.GetComponent<StartPanel>();
        _btnOldParent = _startPanel.OldRolebtn.transform.parent.gameObject;
        _btnNewParent = _startPanel.NewRolebtn.transform.parent.gameObject;
        _btnrect = _btnOldParent.GetComponent<RectTransform>();
        _btnrect_new = _btnNewParent.GetComponent<RectTransform>();

        _btnoldImage = _btnOldParent.GetComponent<Image>();
        _btnnewImage = _btnNewParent.GetComponent<Image>();

        // Both highlights pulse forever through DOTween yoyo fades; the images are then disabled
        // so only the selected button's pulse shows.
        _btnoldImage.DOFade(0.1f, 1.0f).SetEase(animCurve).SetLoops(-1, LoopType.Yoyo);
        _btnnewImage.DOFade(0.1f, 1.0f).SetEase(animCurve).SetLoops(-1, LoopType.Yoyo);

        _btnoldImage.enabled = false;
        _btnnewImage.enabled = false;
        if (objPlayer == null)
        {
            // Players are found by object name; if PLAYER is missing, _player, _anims, _playani
            // and characterMesh stay null.
            objPlayer = GameObject.Find("PLAYER");
        }
        if (objPlayer1 == null)
        {
            objPlayer1 = GameObject.Find("PLAYER1");
        }
        if (objPlayer != null)
        {
            _player = objPlayer.GetComponent<Animator>();
            _playani = objPlayer.GetComponent<PlayerAnims>();
            _anims = _playani.Chara.GetComponent<Animator>();
            characterMesh = _playani.characterMesh;
            if (_anims != null)
            {
                stateinfo = _anims.GetCurrentAnimatorStateInfo(0);
            }
        }

        if (objPlayer1 != null)
        {
            _anims1 = objPlayer1.GetComponent<PLAYER1>().Charar.GetComponent<Animator>();
            _player1 = objPlayer1.GetComponent<Animator>();
            if (_anims1 != null)
            {
                stateinfo1 = _anims1.GetCurrentAnimatorStateInfo(0);
            }
        }

        _selectName = GameManager.SelectModel;

        // A stored new-character choice gets its material and highlight directly, without the jump
        // and music that ToggleBtns adds.
        if (GameManager.SelectModel == "Player2")
        {
            currentBtnIndex = 1;

            ChangeSkinnedMeshRender(currentBtnIndex);

            StartselectNewRole();

        }
        else
        {
            _btnoldImage.enabled = true;
            _btnrect.localScale = Vector3.one * 1.3f;
            _isOldRoleSelected = true;
            
        }


    }



    void Update()
    {
        if (_anims != null)
        {
            // stateinfo is refreshed here every frame, and ClickJian reads it, so a click tests
            // the state from the last Update.
            stateinfo = _anims.GetCurrentAnimatorStateInfo(0);
            // Landing in Fall clears the move flags on the outer animator and puts the character
            // animator back to Idle, ready for the next click.
            if (stateinfo.nameHash == Animator.StringToHash("Base Layer.Fall"))
            {

                _player.SetBool("Front", false);
                _player.SetBool("Back", false);
                _player.SetBool("Up", false);
                _anims.SetBool("Jump", false);
                _anims.SetBool("Idle", true);
            }

            if (stateinfo.IsName("Base Layer.JumpMushroom"))
            {
                // Runs every frame while in JumpMushroom, so the material of the current choice is
                // applied during that jump.
                ChangeSkinnedMeshRender(currentBtnIndex);
            }
        }
    }

    void DefaultScale()
    {
        _btnoldImage.enabled = false;
        _btnnewImage.enabled = false;
        _btnrect_new.localScale = Vector3.one;
        _btnrect.localScale = Vector3.one;
    }

    /// <summary>
    /// 0 for the old character and 1 for the new; Update and ChangeSkinnedMeshRender read it to
    /// pick the material.
    /// </summary>
    private int currentBtnIndex = 0;
    /// <summary>
    /// Delay in seconds before the second music track and before the btnSuo check.
    /// </summary>
    private float animTime = 1f;


    /// <summary>
    /// Index 0 picks the old character and any other value the new one; the statistics event is
    /// reported either way, but the switch starts only when idle and not transitioning.
    /// </summary>
    public void ClickJian(int index)
    {
        if (index == 0)
        {
            UnityHelper.Unity_EventStatistics("点击旧人物次数");
        }
        else
        {
            UnityHelper.Unity_EventStatistics("点击新人物次数");
        }
        if (stateinfo.IsName("Base Layer.Idle") && !_anims.IsInTransition(0))
        {
            currentBtnIndex = index;
            print("currentSelect" + currentBtnIndex);
            StartCoroutine("AnimChangeRole");
            
        }
    }

    IEnumerator ChangeRoleBtnScale() 
    {
        yield return new WaitForSeconds(0.5f);
        if (currentBtnIndex == 0) 
        {
            _btnrect.localScale = Vector3.one * 1.3f;
        }
        else
        {
            _btnrect_new.localScale = Vector3.one * 1.3f;
        }
    }

    IEnumerator StartAnimChangeRole()
    {

        yield return new WaitForSeconds(0.5f);
        if (stateinfo1.nameHash == Animator.StringToHash("Base Layer.Idle") && !_anims1.IsInTransition(0))
        {                  
            _anims.SetBool("Jump", true);
            _anims1.SetBool("Jump", true);
            _player.SetBool("Front", true);
            _player.SetBool("Back", false);
            _player1.SetBool("Front", true);
            _player1.SetBool("Back", false);
     
        }
        _isOldRoleSelected = true;
        StartCoroutine("Waitsecond");
    }


    IEnumerator Waitsecond()
    {

        yield return new WaitForSeconds(animTime);
        // GetInt returns 0 for a missing key, so btnSuo appears one animTime after choosing the
        // new character unless that stored value is nonzero.
        if (PlayerPrefs.GetInt("com.alvara.manuganu2.item2") == 0)
        {
            btnSuo.SetActive(true);
        }
    }


    IEnumerator WaitsecondPlayMusic()
    {

        yield return new WaitForSeconds(animTime);
        _playani.PlayMusic(1);


    }



    IEnumerator AnimChangeRole()
    {
        // Waits 0.1 s and checks idle again, since the state may have changed after the click.
        yield return new WaitForSeconds(0.1f);
        _selectName = PlayerPrefs.GetString("selectModel");
        if (stateinfo.IsName("Base Layer.Idle") && !_anims.IsInTransition(0))
        {
            if (currentBtnIndex == 1)
            {
                selectNewRole();
            }
            else
            {
                selectSingleRole();
            }
        }

    }

    void StartselectNewRole()
    {
        // Same highlight as selectNewRole but without ToggleBtns, for restoring the choice at
        // start.
        DefaultScale();
        _btnnewImage.enabled = true;
        _btnrect_new.localScale = Vector3.one * 1.3f;
        StartCoroutine("Waitsecond");
        _isOldRoleSelected = false;
        GameManager.SelectModel = "Player2";

    }

    void selectNewRole()
    {
        DefaultScale();
        _btnnewImage.enabled = true;
        _btnrect_new.localScale = Vector3.one * 1.3f;
        StartCoroutine("Waitsecond");
        _isOldRoleSelected = false;
        GameManager.SelectModel = "Player2";

        ToggleBtns();
    }



    void selectSingleRole()
    {
        // DefaultScale first clears both highlights so only one button is ever enlarged to 1.3.
        DefaultScale();
        _btnoldImage.enabled = true;
        _btnrect.localScale = Vector3.one * 1.3f;
         
        _isOldRoleSelected = true;
        // btnSuo is hidden at once when going back to the old character.
        btnSuo.SetActive(false);
        GameManager.SelectModel = "Player1";

        ToggleBtns();
    }

    void ToggleBtns() 
    {
        // Starts the switch jump with Jump on the character animator and Up on the outer one; the
        // second track follows one animTime later.
        _playani.PlayMusic(0);
        StartCoroutine("WaitsecondPlayMusic");
        _anims.SetBool("Jump", true);
        _player.SetBool("Up", true);
    }

    private void ChangeSkinnedMeshRender(int index) 
    {
        // Without a mesh from PlayerAnims nothing changes; index 0 selects OldMate and anything
        // else NewMate.
        if (characterMesh == null) 
        {
            return;
        }

        if (index == 0)
        {
            characterMesh.renderer.material = OldMate;
        }
        else 
        {
            characterMesh.renderer.material = NewMate;
        }
    }
}
