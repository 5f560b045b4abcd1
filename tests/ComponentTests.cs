/*
 * Checks single components, mostly built by hand on new GameObjects whose private fields are
 * filled through Scenes.Set, then driven by direct calls or by Scenes.Run frames. Results are read
 * from state the engine keeps, such as animator bools, a rigidbody's applied torques and material
 * floats. Only the health bar test plays a real game, through NewGame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : EngineTest
{
    [Fact]
    public void HealthBarShowsTheLightStrengthOnAnOverlayCanvas()
    {
        NewGame();
        // 90 frames is 1.5 s at 60 frames a second, so the drained light is no longer a whole
        // number, and the expected text shows the bar printing a whole one.
        Scenes.Run(90);

        Text text = Field<Text>(Scenes.panels[1].GetComponent<healthBar>(), "text");
        Assert.Equal("Light Strength: 9", text.text);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, text.transform.parent.GetComponent<Canvas>().renderMode);
    }

    [Fact]
    public void RandomCreditsShowsOneCreditAtARandomAnchorAndTilt()
    {
        GameObject credits = new GameObject("Credits");
        RectTransform rect = credits.AddComponent<RectTransform>();
        Animator animator = credits.AddComponent<Animator>();
        TextMeshProUGUI title = new GameObject("Title").AddComponent<TextMeshProUGUI>(), name = new GameObject("Name").AddComponent<TextMeshProUGUI>();
        RandomCredits random = credits.AddComponent<RandomCredits>();
        Scenes.Set(random, "animator", animator);
        Scenes.Set(random, "titleField", title);
        Scenes.Set(random, "nameField", name);
        Scenes.Set(random, "credits", new[] { new RandomCredits.Credit { title = "Art", name = "Ann" }, new RandomCredits.Credit { title = "Code", name = "Bob" } });

        // With two credits either one can be picked, so the check accepts both pairs.
        random.ShowACredit();
        random.NewCredit();

        Assert.True(animator.GetBool("Credit"));
        Assert.Contains((title.text, name.text), new[] { ("Art", "Ann"), ("Code", "Bob") });
        // Equal min and max anchors pin the rect to a single point, which lies between 0.2 and 0.8
        // on each axis.
        Assert.InRange(rect.anchorMin.x, 0.2f, 0.8f);
        Assert.InRange(rect.anchorMin.y, 0.2f, 0.8f);
        Assert.Equal(rect.anchorMin, rect.anchorMax);
        // DeltaAngle folds the Euler z of 0 to 360 into -180 to 180, so a tilt stored as 340 reads
        // as -20 and passes the ±30 check.
        Assert.InRange(Mathf.DeltaAngle(0, rect.localRotation.eulerAngles.z), -30, 30);
        // Euler x and y are never negative, so a sum near zero means the tilt is about z alone.
        Assert.Equal(0, rect.localRotation.eulerAngles.x + rect.localRotation.eulerAngles.y, 3);
    }

    [Fact]
    public void SetStateSetsItsBoolOnEnterOrOnExitOnly()
    {
        Animator animator = new GameObject("Panel").AddComponent<Animator>();
        Mechanime_SetState onEnter = new Mechanime_SetState(), onExit = new Mechanime_SetState();
        Scenes.Set(onEnter, "attributeName", "Open");
        Scenes.Set(onEnter, "newState", true);
        Scenes.Set(onExit, "attributeName", "Shut");
        Scenes.Set(onExit, "newState", true);
        Scenes.Set(onExit, "setOn", Mechanime_SetState.SetOnEnum.exit);

        // Each listener is first called on the callback it ignores, so both bools must keep their
        // false default.
        onEnter.OnStateExit(animator, new AnimatorStateInfo(), 0);
        onExit.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Assert.False(animator.GetBool("Open") || animator.GetBool("Shut"));

        onEnter.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        onExit.OnStateExit(animator, new AnimatorStateInfo(), 0);
        Assert.True(animator.GetBool("Open") && animator.GetBool("Shut"));
    }

    [Fact]
    public void WheelTakesTorqueFromArrowKeysAndShowsClampedMotion()
    {
        GameObject wheel = new GameObject("Wheel");
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        Rigidbody body = wheel.GetComponent<Rigidbody>();
        controller.acceleration = 3;
        Scenes.Run(1);
        Assert.Equal(100, body.maxAngularVelocity);
        Assert.Empty(body.torques);

        // Keys are cleared between frames so that each frame holds one arrow: up gives -3 about x,
        // down gives +3, both as ForceMode.Acceleration.
        Input.keys.Add(KeyCode.UpArrow);
        Scenes.Run(1);
        Input.keys.Clear();
        Input.keys.Add(KeyCode.DownArrow);
        Scenes.Run(1);
        Assert.Equal(new[] { (new Vector3(-3, 0, 0), ForceMode.Acceleration), (new Vector3(3, 0, 0), ForceMode.Acceleration) }, body.torques);

        Renderer renderer = controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        renderer.material = new Material();
        // The two readings fit x divided by -100: -10 gives 0.1, while 50 would give -0.5 and is
        // clamped to -0.25.
        body.angularVelocity = new Vector3(-10, 0, 0);
        Scenes.Run(1);
        Assert.Equal(0.1f, renderer.material.GetFloat("_MotionAmount"), 5);
        body.angularVelocity = new Vector3(50, 0, 0);
        Scenes.Run(1);
        Assert.Equal(-0.25f, renderer.material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectWhenItsSceneIsUnloaded()
    {
        GameObject kept = null, lost = null;
        Engine.scenes["Level"] = () =>
        {
            kept = new GameObject("Kept");
            kept.AddComponent<DontDestroyOnLoad>();
            lost = new GameObject("Lost");
        };
        SceneManager.LoadScene("Level", LoadSceneMode.Additive);

        // The unload takes effect within the next frame. Destroyed objects compare false, so kept
        // stays true and lost turns false.
        SceneManager.UnloadSceneAsync("Level");
        Scenes.Run(1);

        Assert.True(kept);
        Assert.False(lost);
    }
}
