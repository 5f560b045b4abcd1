/*
 * Persistent singleton that loads and unloads scenes additively. Start loads the initial scenes at
 * once. Later requests are queued and worked through by one coroutine that shows a loading
 * animation, unloads every queued scene before loading any, and invokes a completion callback at
 * the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    private static SceneLoader rInstance;

    [SerializeField] Animator loadingAnim;

    [SerializeField]
    private string[] initScenes;

    private bool loadingActive;
    public static SceneLoader instance
    {
        get
        {
            return rInstance;
        }
    }

    public bool LoadingActive { get => loadingActive; }

    private void Awake()
    {
        if (rInstance != null)
        {
            // Unlike the other singletons, a duplicate destroys its whole game object.
            DestroyImmediate(gameObject);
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

    private void Start()
    {
        foreach (string sceneName in initScenes)
        {
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
    }

    #region AsyncSceneLoader
    List<string> queuedToLoad = new List<string>();

    List<string> queuedToUnload = new List<string>();
    public void AsyncSceneLoader(string[] _loadScenes, string[] _unloadScenes, UnityAction _onComplete = null)
    {
        foreach (string sceneName in _loadScenes)
        {
            queuedToLoad.Add(sceneName);
        }

        foreach (string sceneName in _unloadScenes)
        {
            queuedToUnload.Add(sceneName);
        }

        // While a routine is running, new names only join the queues and are picked up by its
        // outer loop; the callback of such a call is not kept.
        if (!loadingActive)
        {
            StartCoroutine(AsyncSceneLoaderRoutine(_onComplete));
        }
    }

    private IEnumerator AsyncSceneLoaderRoutine(UnityAction _onComplete = null)
    {
        loadingActive = true;

        loadingAnim.SetBool("Active", true);

        // The outer loop repeats so that scenes queued during a yield are still handled before
        // finishing.
        while (queuedToLoad.Count + queuedToUnload.Count > 0)
        {
            // unload phase
            while (queuedToUnload.Count > 0)
            {
                AsyncOperation _unload = SceneManager.UnloadSceneAsync(queuedToUnload[0]);
                yield return _unload;
                // Removing the name only after the operation completes keeps it counted in the
                // queue while it runs.
                queuedToUnload.RemoveAt(0);
            }

            // load phase
            while (queuedToLoad.Count > 0)
            {
                AsyncOperation _load = SceneManager.LoadSceneAsync(queuedToLoad[0], LoadSceneMode.Additive);
                yield return _load;
                queuedToLoad.RemoveAt(0);
            }
        }

        loadingActive = false;

        loadingAnim.SetBool("Active", false);
        _onComplete?.Invoke();
    }
    #endregion
}
