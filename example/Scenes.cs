/*
 * Builds the game's three scenes in code and lets a host drive them. Start registers the Boot, UI
 * and GameScene builders in Engine.scenes, loads Boot and runs one frame. Each builder creates
 * objects, adds the game scripts and fills their serialized fields through Set while Engine.Load
 * still holds their Awake back. Objects the host needs are kept in the static fields, and
 * OpenPanel reads the UI state from the panel animators.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: the scenes that Unity builds from its scene files, here built from the real scripts.
public static class Scenes
{
    /// <summary>
    /// Filled by UI in the order Main, InGame, End-Win, End-Loose, so index 1 is the in-game panel.
    /// It is null until UI is built, and OpenPanel throws before that.
    /// </summary>
    public static Animator[] panels;
    public static Material vignette;
    public static LevelController level;
    public static SpawnFirefly spawner;
    public static CandleController candle;

    // Registers the scenes, loads Boot and runs its first frame, which loads the UI.
    public static void Start()
    {
        // Builders must be registered before any load, since Engine.Load looks the name up and
        // calls it; an unregistered name throws KeyNotFoundException.
        Engine.scenes["Boot"] = Boot;
        Engine.scenes["UI"] = UI;
        Engine.scenes["GameScene"] = GameScene;
        SceneManager.LoadScene("Boot", LoadSceneMode.Additive);
        Run(1);
    }

    /// <summary>
    /// Each frame is a fixed 1/60 s, so Run(30) advances Time.timeSinceLevelLoad by 0.5 s.
    /// </summary>
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(1 / 60f);
    }

    // The panel whose animator is Active; the first panel before any switch.
    public static string OpenPanel() => panels.FirstOrDefault(panel => panel.GetBool("Active"))?.gameObject.name ?? "Main";

    // Sets a serialized field by name, as Unity's scene loader does.
    public static void Set(object target, string field, object value)
    {
        // A misspelled field name makes GetField return null and this line throw, and a value of
        // the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Boot()
    {
        // Boot runs inside Engine.Load with building set, so these components get no Awake until
        // the builder returns, after the fields below are set.
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        Set(game, "DischargeTime", 1f);
        Set(game, "maxPool", 10);
        SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        Set(loader, "loadingAnim", new GameObject("Loading").AddComponent<Animator>());
        Set(loader, "initScenes", new[] { "UI" });
    }

    static void UI()
    {
        panels = new[] { "Main", "InGame", "End-Win", "End-Loose" }.Select(name => new GameObject(name).AddComponent<Animator>()).ToArray();
        UIController ui = new GameObject("UIController").AddComponent<UIController>();
        Set(ui, "firstPanel", "Main");
        Set(ui, "panels", panels);

        GameObject inGame = panels[1].gameObject;
        InGame_PanelController meter = inGame.AddComponent<InGame_PanelController>();
        Image image = Child(inGame, "Vignette").AddComponent<Image>();
        // Chained assignment: the Image and Scenes.vignette hold the same Material object.
        image.material = vignette = new Material();
        Set(meter, "lightVinette", image);
        Set(meter, "lightSlider", Child(inGame, "LightSlider").AddComponent<Slider>());
        inGame.AddComponent<healthBar>();
    }

    static void GameScene()
    {
        level = new GameObject("Level").AddComponent<LevelController>();
        level.levelSize = new Vector2(4, 4);
        level.levelPieces = new List<LevelPiece>();
        // Row by row, so a piece's list index is y * 4 + x; the piece at x 1, y 2 is index 9.
        for (int y = 0; y < 4; y++)
            for (int x = 0; x < 4; x++)
            {
                LevelPiece piece = new GameObject("Piece").AddComponent<LevelPiece>();
                piece.position = new Vector2(x, y);
                // Cells are 2 units apart: cell (3, 3) stands at (6, 0, 6), where the candle is
                // placed below.
                piece.transform.position = new Vector3(2 * x, 0, 2 * y);
                piece.northWall = Child(piece.gameObject, "North");
                piece.eastWall = Child(piece.gameObject, "East");
                piece.southWall = Child(piece.gameObject, "South");
                piece.westWall = Child(piece.gameObject, "West");
                // The flags mark the border: row 0 north, row 3 south, column 0 west, column 3
                // east; corner (0, 0) has both imNorth and imWest.
                piece.imNorth = y == 0;
                piece.imEast = x == 3;
                piece.imSouth = y == 3;
                piece.imWest = x == 0;
                level.levelPieces.Add(piece);
            }

        GameObject mouse = new GameObject("Mouse") { tag = "Player" };
        mouse.AddComponent<SphereCollider>();
        mouse.AddComponent<Rigidbody>();
        MouseController controller = mouse.AddComponent<MouseController>();
        controller.movementSpeed = 2;
        controller.jumpForce = 200;
        controller.rotateSpeed = 90;
        controller.lantern = Child(mouse, "Lantern").AddComponent<Light>();

        CameraController camera = new GameObject("Camera") { tag = "PlayerCamera" }.AddComponent<CameraController>();
        camera.playerMouse = mouse.transform;
        camera.cameraSpeed = 90;

        // A template made inactive, so it gets no Update and is left out of overlap checks.
        GameObject firefly = new GameObject("FireFly");
        firefly.AddComponent<FireFly>();
        firefly.AddComponent<SphereCollider>().isTrigger = true;
        firefly.SetActive(false);
        spawner = new GameObject("SpawnFirefly").AddComponent<SpawnFirefly>();
        spawner.firefly = firefly;
        spawner.container = new GameObject("Fireflies").transform;

        candle = new GameObject("Candle").AddComponent<CandleController>();
        // With its trigger collider, the mouse coming within 1 unit of it (two radii of 0.5)
        // raises OnTriggerEnter on both objects.
        candle.transform.position = new Vector3(6, 0, 6);
        candle.gameObject.AddComponent<SphereCollider>().isTrigger = true;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
