/*
 * Controls which panels are visible and creates the floating score text. Back is a single handler
 * whose effect depends on which panel is open, checked in a fixed order: options, mode, pause,
 * about, and otherwise it pauses the game. The mode buttons hide the mode panel and start a game
 * through GameManager. Score popups come from the pool, drift to a target over a set time through
 * a FunctionUpdater callback, and are deactivated when the time runs out.
 */
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    [Header("界面")]
    [SerializeField]
    private GameObject _titlePanel;
    [SerializeField]
    private GameObject _gamePanel;
    [SerializeField]
    public GameObject _optionPanel;
    [SerializeField]
    public GameObject _aboutPanel;
    [SerializeField]
    private GameObject _pausePanel;
    [SerializeField]
    private GameObject _modePanel;
    [SerializeField]
    private Color[] _colorList;
    [SerializeField]
    private GameObject _popupText;


    protected override void Awake()
    {
        base.Awake();
        //固定窗口大小
        Screen.SetResolution(1600, 900, false);
        Resolution[] rs = Screen.resolutions;
        // An empty resolution list would make the index -1 and throw.
        Screen.SetResolution(rs[rs.Length - 1].width, rs[rs.Length - 1].height, true);
    }
    public void ShowPausePanel(bool active)
    {
        _pausePanel.SetActive(active);
    }

    /********

    Click

    *********/


    public void TurnToGamePanel()
    {
        _gamePanel.SetActive(true);
    }
    public void TurnToTitlePanel()
    {
        // Shows the title without hiding any other panel.
        _titlePanel.SetActive(true);
    }
    public void TurnToOptionPanel()
    {
        _optionPanel.SetActive(true);
    }
    public void SwitchScreenMode(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    public void Back()
    {
        // The options panel is checked first because it can sit over the pause panel. Over pause
        // it simply closes; otherwise it returns to the title.
        if (_optionPanel.activeSelf)
        {
            if (!_pausePanel.activeSelf)
            {
                _titlePanel.SetActive(true);
            }
            _optionPanel.SetActive(false);
        }
        else if (_modePanel.activeSelf)
        {
            _titlePanel.SetActive(true);
            _modePanel.SetActive(false);
        }
        else if (_pausePanel.activeSelf)
        {
            // Closing the pause panel restores time and input before hiding it.
            GameManager.Instance.Resume();
            _pausePanel.SetActive(false);
        }
        else if (_aboutPanel.activeSelf)
        {
            _titlePanel.SetActive(true);
            _aboutPanel.SetActive(false);
        }
        else
        {
            // With no menu panel open, Back pauses the game and shows the pause panel.
            GameManager.Instance.Pause();
            _pausePanel.SetActive(true);
        }
    }

    public void ToNormalMode()
    {
        _modePanel.SetActive(false);
        GameManager.Instance.StartGame(Mode.NormalMode);
    }
    public void ToMatchMode()
    {
        _modePanel.SetActive(false);
        GameManager.Instance.StartGame(Mode.MatchMode);
    }
    public void ToInfiniteMode()
    {
        _modePanel.SetActive(false);
        GameManager.Instance.StartGame(Mode.InfiniteMode);
    }
    public void ToPayMode()
    {
        _modePanel.SetActive(false);
        GameManager.Instance.StartGame(Mode.PayMode);
    }

    /// <summary>
    /// 弹出文字
    /// </summary>
    /// 
    public void CreateWorldTextPopupWithRandomColor(string text, Vector3 localPosition)
    {
        // The target is 0.5 to 1 unit above the start and up to 0.5 unit to either side, reached
        // over 1 second.
        CreateWorldTextPopup(null, text, localPosition, 24, (localPosition) + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.5f, 1f)), 1f);
    }
    public void CreateWorldTextPopup(Transform parent, string text, Vector3 localPosition, int fontSize, Vector3 finalPopupPosition, float popupTime)
    {
        GameObject popup = PoolManager.Release(_popupText,localPosition);
        TextMesh textMesh = popup.GetComponent<TextMesh>();
        Transform popupTransform = textMesh.transform;
        textMesh.text = text;
        // The color is picked at random from _colorList for every popup, whichever entry method is
        // used.
        textMesh.color = UtilsClass.GetRandomElement<Color>(_colorList);
        popupTransform.localScale = Vector2.one * 0.3f;
        textMesh.anchor = TextAnchor.MiddleCenter;
        textMesh.alignment = TextAlignment.Center;

        // A constant velocity: an offset of 0.8 upward over 1 second moves the text 0.8 units per
        // second, so it reaches the target as popupTime reaches zero.
        Vector3 moveAmount = (finalPopupPosition - localPosition) / popupTime;
        // The lambda captures popupTime and counts it down by scaled delta time, so popups make no
        // progress while timeScale is 0.
        FunctionUpdater.Create(() => {
            popupTransform.position += moveAmount * Time.deltaTime;
            popupTime -= Time.deltaTime;
            if (popupTime <= 0f)
            {
                // Deactivated rather than destroyed because the popup came from PoolManager.
                popup.SetActive(false);

                return true;
            }
            else
            {
                return false;
            }
        }
        , "WorldTextPopup");
    }
}
