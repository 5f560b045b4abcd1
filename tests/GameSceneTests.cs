/*
 * Plays into the maze scene through NewGame and checks what it holds: the generated maze, the
 * firefly pool, the mouse's movement, the camera and the light meter. Private state is read by
 * reflection through Field, and forces and material values come from what the engine records. Time
 * is counted in frames at 60 a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : EngineTest
{
    [Fact]
    public void MazeIsOneTreeThroughEveryPieceInsideStandingOuterWalls()
    {
        // A fixed seed makes the generated maze the same on every run.
        Random.InitState(7);
        NewGame();
        Scenes.Run(1);

        List<LevelPiece> pieces = Scenes.level.levelPieces;
        Assert.All(pieces, piece => Assert.True(piece.Visited));
        // A tree on n pieces has n-1 passages, and each passage opens a wall on both of its
        // pieces, so there are 2(n-1) open sides in all; for 16 pieces that is 30. Together with
        // the reach check below, this rules out loops.
        Assert.Equal(2 * (pieces.Count - 1), pieces.Sum(piece => new[] { piece.northWall, piece.eastWall, piece.southWall, piece.westWall }.Count(wall => !wall)));
        // Positions run from 0 to 3, with north meaning smaller y, so every piece on the border
        // keeps its outer wall.
        Assert.All(pieces, piece => Assert.True((piece.position.y > 0 || piece.northWall) && (piece.position.x < 3 || piece.eastWall)
            && (piece.position.y < 3 || piece.southWall) && (piece.position.x > 0 || piece.westWall)));

        HashSet<LevelPiece> reached = new HashSet<LevelPiece>();
        // A depth-first walk from (0,0) through open walls; a piece already in the set ends that
        // branch, so it never revisits a piece.
        void Reach(float x, float y)
        {
            LevelPiece piece = pieces.Find(p => p.position == new Vector2(x, y));
            if (!reached.Add(piece))
                return;
            if (!piece.northWall) Reach(x, y - 1);
            if (!piece.eastWall) Reach(x + 1, y);
            if (!piece.southWall) Reach(x, y + 1);
            if (!piece.westWall) Reach(x - 1, y);
        }
        Reach(0, 0);
        Assert.Equal(pieces.Count, reached.Count);
    }

    [Fact]
    public void FirefliesArePooledLitAroundTheMouseFlyAndGoOutFarAway()
    {
        NewGame();
        Scenes.Run(1);
        // The pool holds ten inactive clones parented to the container, none of them the prefab
        // itself.
        List<GameObject> flies = Field<List<GameObject>>(Scenes.spawner, "flys");
        Assert.Equal(10, flies.Count);
        Assert.All(flies, fly => Assert.True(!fly.activeInHierarchy && fly.transform.parent == Scenes.spawner.container && fly != Scenes.spawner.firefly));

        int frames = 0;
        for (; !flies[0].activeInHierarchy; frames++)
            Scenes.Run(1);
        // The first fly lights after about 5 s; the range accepts either of two neighbouring
        // frames.
        Assert.InRange(frames, 300, 301);
        Transform fly = flies[0].transform, mouse = MouseController.instance.transform;
        Vector3 offset = fly.position - mouse.position;
        Assert.Equal(1, new Vector3(offset.x, 0, offset.z).magnitude, 3);
        Assert.Equal(1, offset.y, 3);

        Vector3 position = fly.position, forward = fly.forward;
        Quaternion heading = fly.rotation;
        Scenes.Run(1);
        // One frame moves the fly along its old forward at 2 units a second, which is 2/60 per
        // frame, while it turns toward its private goal.
        Assert.Equal(0, (fly.position - (position + forward * (2 / 60f))).magnitude, 4);
        Quaternion toGoal = Quaternion.LookRotation(Field<Vector3>(fly.GetComponent<FireFly>(), "goal") - fly.position, Vector3.up);
        Assert.True(Quaternion.Angle(fly.rotation, toGoal) < Quaternion.Angle(heading, toGoal));

        mouse.position = new Vector3(100, 0, 100);
        Scenes.Run(1);
        // With the mouse 100 units away, the fly goes out within a frame, and 300 frames later it
        // lights again near the new spot.
        Assert.False(flies[0].activeInHierarchy);
        Scenes.Run(300);
        Assert.True(flies[0].activeInHierarchy);
        Assert.InRange((Field<Vector3>(fly.GetComponent<FireFly>(), "goal") - mouse.position).magnitude, 0, 2);
    }

    [Fact]
    public void MouseMovesTurnsSquashesJumpsOnceStaysUprightAndFlickers()
    {
        NewGame();
        Scenes.Run(1);
        new GameObject().AddComponent<MouseController>();
        Transform mouse = MouseController.instance.transform;
        Rigidbody body = mouse.GetComponent<Rigidbody>();
        GameObject.FindGameObjectWithTag("PlayerCamera").transform.eulerAngles = new Vector3(20, 90, 0);
        mouse.eulerAngles = new Vector3(30, 0, 20);
        Input.axes["Vertical"] = 1;
        Input.axes["Horizontal"] = 1;
        Scenes.Run(1);

        // With the camera at yaw 90, its forward is +x and its right is -z. Full Vertical and
        // Horizontal therefore give (2/60, 0, -2/60) in one frame: 2 units a second on each axis,
        // with the camera's pitch of 20 ignored.
        Assert.Equal(0, (mouse.position - new Vector3(2 / 60f, 0, -2 / 60f)).magnitude, 4);
        // In that frame the yaw moves 3 degrees toward the camera's 90, and the x and z tilts are
        // cleared.
        Assert.Equal(87, Mathf.DeltaAngle(mouse.eulerAngles.y, 90), 3);
        Assert.Equal(0, Mathf.DeltaAngle(0, mouse.eulerAngles.x), 3);
        Assert.Equal(0, Mathf.DeltaAngle(0, mouse.eulerAngles.z), 3);
        Assert.True(mouse.localScale.y < 1 && mouse.localScale.x > 1);
        mouse.eulerAngles = new Vector3(0, 90, 0);
        Scenes.Run(1);
        Assert.Equal(0, Mathf.DeltaAngle(mouse.eulerAngles.y, 90), 3);

        Input.axes["Vertical"] = 0;
        Input.buttons.Add("Jump");
        Scenes.Run(2);
        Assert.Equal(new Vector3(1, 1, 1), mouse.localScale);
        // Jump is held for two frames, yet only one upward force of 200 was added, so a held
        // button does not jump again.
        Assert.Equal((new Vector3(0, 200, 0), ForceMode.Force), body.forces.Single());

        GameObject wall = new GameObject("Wall"), ground = new GameObject("Ground") { tag = "Ground" };
        // Touching an untagged wall does not allow another jump; touching an object tagged Ground
        // does, and the button that is still held jumps at once.
        mouse.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = wall.AddComponent<SphereCollider>() });
        Scenes.Run(1);
        Assert.Single(body.forces);
        mouse.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = ground.AddComponent<SphereCollider>() });
        Scenes.Run(1);
        Assert.Equal(2, body.forces.Count);

        List<float> intensities = new List<float>();
        for (int i = 0; i < 10; i++, Scenes.Run(1))
            intensities.Add(MouseController.instance.lantern.intensity);
        Assert.All(intensities, intensity => Assert.InRange(intensity, 1, 2));
        Assert.Equal(10, intensities.Distinct().Count());
    }

    [Fact]
    public void CameraFollowsTheMouseAndTurnsWithMouseXAndY()
    {
        NewGame();
        Transform mouse = MouseController.instance.transform, camera = GameObject.FindGameObjectWithTag("PlayerCamera").transform;
        mouse.position = new Vector3(3, 0, 4);
        Input.axes["Mouse X"] = 1;
        Input.axes["Mouse Y"] = 1;
        Scenes.Run(1);

        Assert.Equal(mouse.position, camera.position);
        // One frame at full Mouse X and Mouse Y turns the camera 1.5 degrees each way. Mouse Y
        // tilts it up, so x reads as 358.5, which DeltaAngle folds to -1.5.
        Assert.Equal(1.5f, camera.eulerAngles.y, 3);
        Assert.Equal(-1.5f, Mathf.DeltaAngle(0, camera.eulerAngles.x), 3);
    }

    [Fact]
    public void LightMeterShowsTheLightOnItsOwnMaterial()
    {
        NewGame();
        Scenes.Run(60);

        InGame_PanelController meter = Scenes.panels[1].GetComponent<InGame_PanelController>();
        Image vignette = Field<Image>(meter, "lightVinette");
        float light = GameController.instance.normalizedPoolValue;
        Assert.Equal(1 - light, vignette.material.GetFloat("_vSize"), 5);
        Assert.Equal(light, Field<Slider>(meter, "lightSlider").value, 5);
        // The meter writes to its own copy of the material, so the shared vignette material keeps
        // _vSize at 0.
        Assert.NotSame(Scenes.vignette, vignette.material);
        Assert.Equal(0, Scenes.vignette.GetFloat("_vSize"));
    }
}
