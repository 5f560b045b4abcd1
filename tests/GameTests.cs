/*
 * Drives whole-game flows through the menu, panels, scene loading and end conditions. Each result
 * is checked through the singletons, the open panel, the cursor state, and the log and error text
 * that EngineTest captures.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : EngineTest
{
    [Fact]
    public void NewGameFromTheMenuLoadsTheMazeWithFullLight()
    {
        NewGame();

        Assert.True(MouseController.instance);
        Assert.Equal(10, GameController.instance.poolValue);
        Assert.Equal("InGame", Scenes.OpenPanel());
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void LightDrainsUntilTheGameIsLost()
    {
        NewGame();
        Scenes.Run(60);
        // 60 frames, one second, take the pool from 10 to 9, a drain of one unit a second.
        Assert.Equal(9, GameController.instance.poolValue, 3);

        // 1200 more frames is 20 s, well past the 9 s of light left, so the game ends lost and
        // frees the cursor.
        Scenes.Run(1200);
        Assert.Contains("Game Lost", log.ToString());
        Assert.Equal("End-Loose", Scenes.OpenPanel());
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TouchingAFireflyGivesLight()
    {
        NewGame();
        Scenes.Run(1);
        GameObject fly = Field<List<GameObject>>(Scenes.spawner, "flys")[0];
        fly.SetActive(true);
        fly.transform.position = MouseController.instance.transform.position;
        float before = GameController.instance.poolValue;

        Scenes.Run(1);

        // One frame adds the fly's unit of light and drains 1/60, and the fly goes back to the
        // pool unlit.
        Assert.Equal(before + 1 - 1 / 60f, GameController.instance.poolValue, 3);
        Assert.False(fly.activeInHierarchy);
        Assert.Contains("Collected Fly", log.ToString());
    }

    [Fact]
    public void TouchingTheCandleWinsAndNoGameCannotEnd()
    {
        Scenes.Start();
        // Ending before any game has started only logs an error and opens no panel.
        GameController.instance.EndConditionMeet(true);
        Assert.Contains("No game to end", errors.ToString());
        Assert.DoesNotContain(Scenes.panels, panel => panel.GetBool("Active"));

        UIController.instance.NewGameButtonPressed();
        Scenes.Run(1);
        MouseController.instance.transform.position = Scenes.candle.transform.position;
        Scenes.Run(1);

        Assert.Contains("Game Won", log.ToString());
        Assert.Equal("End-Win", Scenes.OpenPanel());
        Assert.False(Scenes.candle.gameObject.activeInHierarchy);
    }

    [Fact]
    public void NewGameFromAnEndPanelBuildsTheMazeAnew()
    {
        NewGame();
        MouseController oldMouse = MouseController.instance;
        oldMouse.transform.position = Scenes.candle.transform.position;
        Scenes.Run(60);

        UIController.instance.NewGameButtonPressed();
        // Two frames after New Game is pressed on the win panel, the old mouse is gone and a new
        // one starts with full light.
        Scenes.Run(2);

        Assert.False(oldMouse);
        Assert.True(MouseController.instance);
        Assert.Equal(10, GameController.instance.poolValue);
        Assert.Equal("InGame", Scenes.OpenPanel());
    }

    [Fact]
    public void PanelsOpenTheFirstAndSwitchByName()
    {
        Scenes.Start();
        Scenes.Run(1);
        Assert.True(Scenes.panels[0].GetBool("SkipToOpened"));
        Assert.All(Scenes.panels.Skip(1), panel => Assert.True(panel.GetBool("SkipToClosed")));

        UIController.instance.SwithToPanel("End-Win");
        UIController.instance.SwithToPanel("Nowhere");

        // The third panel is End-Win; the unknown name logs an error and leaves End-Win the only
        // active panel.
        Assert.Equal(new[] { false, false, true, false }, Scenes.panels.Select(panel => panel.GetBool("Active")));
        Assert.Contains("No Panel With ID \"Nowhere\" was found!", errors.ToString());
    }

    [Fact]
    public void SceneLoaderLoadsInitScenesAndQueuedRequests()
    {
        Scenes.Start();
        Assert.True(UIController.instance);

        List<string> loaded = new List<string>();
        Engine.scenes["A"] = () =>
        {
            loaded.Add("A");
            // Loading scene A creates a second SceneLoader, GameController and UIController.
            new GameObject().AddComponent<SceneLoader>();
            new GameObject().AddComponent<GameController>();
            new GameObject().AddComponent<UIController>();
        };
        SceneLoader loader = SceneLoader.instance;
        GameController game = GameController.instance;
        UIController ui = UIController.instance;
        Engine.scenes["B"] = () => loaded.Add("B");
        Animator loadingAnim = Field<Animator>(SceneLoader.instance, "loadingAnim");
        SceneLoader.instance.AsyncSceneLoader(new[] { "A" }, new string[0]);
        SceneLoader.instance.AsyncSceneLoader(new[] { "B" }, new string[0]);
        Assert.True(loadingAnim.GetBool("Active"));

        Scenes.Run(2);

        Assert.Equal(new[] { "A", "B" }, loaded);
        // The scenes load in request order over two frames, the duplicates from A leave each
        // instance pointing at the original, and the loading animation ends.
        Assert.Same(loader, SceneLoader.instance);
        Assert.Same(game, GameController.instance);
        Assert.Same(ui, UIController.instance);
        Assert.False(loadingAnim.GetBool("Active"));
    }
}
