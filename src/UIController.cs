/*
 * Scene singleton that shows one animated panel at a time and sets the cursor for it. Start snaps
 * the panel named firstPanel open and every other panel closed. SwithToPanel then sets each
 * panel's Active flag so only the named one opens, and it locks and hides the cursor only for
 * InGame.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class UIController : MonoBehaviour
{
    private static UIController rInstance;

    [SerializeField]
    private string firstPanel;

    [SerializeField]
    private Animator[] panels; // Array of all panels. Hard coded for the beginning.
    public static UIController instance
    {
        get
        {
            return rInstance;
        }
    }

    private void Awake()
    {
        if (rInstance != null)
        {
            DestroyImmediate(this);
            return;
        }

        rInstance = this;
    }

    private void OnDestroy()
    {
        if (rInstance == this)
            rInstance = null;
    }

    void Start()
    {
        foreach (Animator panel in panels)
        {
            panel.SetTrigger(panel.gameObject.name == firstPanel ? "SkipToOpened" : "SkipToClosed");
        }
    }

    public void SwithToPanel(string _panelName)
    {
        bool found = false;
        foreach (Animator panel in panels)
        {
            if (panel.gameObject.name == _panelName)
            {
                found = true;
            }
        }

        // Checking for a match first means an unknown name leaves all panels as they were instead
        // of closing them all.
        if (found)
        {
            foreach (Animator panel in panels)
            {
                panel.SetBool("Active", (panel.gameObject.name == _panelName));
            }
        }
        else
        {
            Debug.LogError("No Panel With ID \"" + _panelName + "\" was found!");
        }

        SetCursorEnabled(_panelName == "InGame");
    }

    public void NewGameButtonPressed()
    {
        if (GameController.instance)
        {
            GameController.instance.NewGame();
            SwithToPanel("InGame");
        }
    }

    void SetCursorEnabled(bool _state)
    {
        // True locks and hides the cursor for play; false frees and shows it for menus.
        Cursor.lockState = _state ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !_state;
    }
}
