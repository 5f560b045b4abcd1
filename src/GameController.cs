/*
 * Singleton that persists across scenes and holds the light pool, a float that drains over time
 * while a game is running. NewGame asks SceneLoader to load or reload GameScene and fills the pool
 * once loading finishes. Each frame the pool is reduced until it reaches zero, which ends the game
 * as lost and shows the end panel through UIController.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
    private static GameController rInstance;
    [Header("GameSettings")]
    [SerializeField]
    private float DischargeTime = 1; // Every X seconds a light max discharges

    [SerializeField]
    private int maxPool; // for stuff like light strength
    [SerializeField]
    private int startPool;

    private bool isPlaying = false;

    private bool gameLoaded = false;

    public static GameController instance
    {
        get
        {
            return rInstance;
        }
    }

    public int poolLights
    {
        get { return Mathf.CeilToInt(rPoolValue); }
        set
        {
            // Adds the difference to the raw field with no clamp to maxPool: with a value of 2.3
            // the getter gives 3, so setting 4 adds 1 and leaves 3.3.
            rPoolValue += (value - poolLights);
        }
    }

    private float rPoolValue;

    public float poolValue
    {
        get
        {
            return rPoolValue;
        }

        set
        {
            rPoolValue = Mathf.Clamp(value, 0, maxPool);
        }
    }

    public float normalizedPoolValue
    {
        get
        {
            return rPoolValue / maxPool;
        }

        set
        {
            rPoolValue = Mathf.Clamp(value,0,1) * maxPool;
        }
    }

    private void Awake()
    {
        if (rInstance != null)
        {
            // A second instance removes only this component and keeps the first as the shared
            // instance.
            DestroyImmediate(this);
            return;
        }

        rInstance = this;

        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        if (rInstance == this)
            rInstance = null;
    }

    private void Update()
    {
        GameUpdate();
    }

    #region Load Game
    public void NewGame()
    {
        isPlaying = false;
        normalizedPoolValue = 0;
        // An already loaded GameScene is unloaded and then loaded again, since SceneLoader handles
        // unloads before loads.
        if (gameLoaded)
        {
            SceneLoader.instance.AsyncSceneLoader(new string[] { "GameScene" },new string[] { "GameScene" },OnNewGameLoaded);
        }
        else
        {
            SceneLoader.instance.AsyncSceneLoader(new string[] { "GameScene" },new string[0], OnNewGameLoaded);
        }
    }

    void OnNewGameLoaded()
    {
        gameLoaded = true;
        isPlaying = true;
        normalizedPoolValue = 1;
    }
    #endregion

    #region End Game
    public void EndConditionMeet(bool _win)
    {
        if (!gameLoaded)
        {
            Debug.LogError("No game to end");
            return;
        }

        isPlaying = false;

        Debug.Log(_win ? "Game Won" : "Game Lost");

        if (UIController.instance)
            UIController.instance.SwithToPanel(_win ? "End-Win" : "End-Loose");
    }
    #endregion

    private void GameUpdate()
    {
        if (isPlaying)
        {
            // Drains 1/DischargeTime per second, and the setter clamps at 0, so the check below
            // catches the end of the game.
            poolValue -= (1 / DischargeTime) * Time.deltaTime;
            if (poolValue <= 0)
            {
                EndConditionMeet(false);
                return;
            }
        }
    }
}
