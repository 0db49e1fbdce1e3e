/*
 * Holds game-wide state: pause, the active table and its ball allowance, and the two players found
 * by tag at wake. StartGame loads a table prefab for the chosen mode from Resources, instantiates
 * it, hands it to DeskController and sets both scores to zero. BackTitle destroys the table and
 * resumes. Pause and Resume change Time.timeScale and InputManager's enable flag together. The
 * class also supplies random ball prefabs and spawns buffs for other scripts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public bool isPaused;
    private GameObject desk;

    /// <summary>
    /// 球数记录
    /// </summary>

    [SerializeField]
    public int ballCount;

    /// <summary>
    /// Static, so devices and the UI can reach the players through the static properties. They are
    /// filled in Awake, so objects tagged PlayerA and PlayerB must exist by then or Awake throws.
    /// </summary>
    private static Player _playerA;
    private static Player _playerB;
    private static Player _currentPlayer;

    public static Player PlayerA { get => _playerA; }
    public static Player PlayerB { get => _playerB; }

    [SerializeField]
    private List<GameObject> ballPrefabList;

    [SerializeField]
    private List<GameObject> buffPrefabList;


    protected override void Awake()
    {
        base.Awake();
        _playerA = GameObject.FindGameObjectWithTag("PlayerA").GetComponent<Player>();
        _playerB = GameObject.FindGameObjectWithTag("PlayerB").GetComponent<Player>();
    }
    public GameObject GetRandomBall() {
        // Picks one prefab from the inspector list through UtilsClass.GetRandomElement.
        return UtilsClass.GetRandomElement<GameObject>(ballPrefabList);
    }
    public void CreateRandomBuff(Vector2 position) {
        // Buffs are instantiated, not pooled, which lets them call DestorySelf.
        Device.CreateDevice(UtilsClass.GetRandomElement<GameObject>(buffPrefabList), position);
    }

    public void StartGame(Mode mode)
    {
        switch (mode)
        {
            case Mode.NormalMode:
                ballCount = 5;
                // Resources.Load returns null when no asset of that name is under a Resources
                // folder, and Instantiate then fails.
                desk = Instantiate((GameObject)Resources.Load("NormalModeDesk"), Vector3.zero, Quaternion.identity);
                DeskController.Instance.Init(desk);
                break;
            case Mode.MatchMode:
                ballCount = 10;
                desk = Instantiate((GameObject)Resources.Load("MatchModeDesk"), Vector3.zero, Quaternion.identity);
                DeskController.Instance.Init(desk);
                break;
            case Mode.InfiniteMode:
                // The infinite and pay modes both use the 99999 allowance.
                ballCount = 99999;
                desk = Instantiate((GameObject)Resources.Load("InfiniteModeDesk"), Vector3.zero, Quaternion.identity);
                DeskController.Instance.Init(desk);
                break;
            case Mode.PayMode:
                ballCount = 99999;
                // Vector2.zero converts implicitly to Vector3.zero, so this table is placed at the
                // same origin as the others.
                desk = Instantiate((GameObject)Resources.Load("PayModeDesk"), Vector2.zero, Quaternion.identity);
                DeskController.Instance.Init(desk);
                break;
        }

        //重置得分
        PlayerA.Score = 0;
        // Scores are reset after every start. A mode with no matching case leaves desk and
        // ballCount unchanged but still resets the scores.
        PlayerB.Score = 0;
    }

    public void Pause()
    {
        isPaused = true;
        // A timeScale of 0 stops physics, scaled time and WaitForSeconds coroutines, so device
        // launches still waiting are held until Resume.
        Time.timeScale = 0f;
        InputManager.Instance.enable = false;
    }

    public void Resume()
    {
        isPaused = false;
        Time.timeScale = 1f;
        InputManager.Instance.enable = true;
    }

    public void BackTitle()
    {
        UIManager.Instance.TurnToTitlePanel();
        // The table is destroyed, and time and input run again for the next game.
        Destroy(desk);
        Resume();
    }

    public void Quit()
    {
        Application.Quit();
    }
}
