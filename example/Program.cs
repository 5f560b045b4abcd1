using System;
using UnityEngine;

// The start: loads Boot, then each line typed is one step of 0.5 s (30 frames) holding its keys:
// w/s Vertical, a/d Horizontal, q/e Mouse X, j Jump, n the New Game button. A status line follows each step.
static class Program
{
    static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Step(line);
        while (Scenes.OpenPanel() == "InGame")
            Step("");
    }

    static void Step(string keys)
    {
        if (keys.Contains('n'))
            UIController.instance.NewGameButtonPressed();
        Input.axes["Vertical"] = Axis(keys, 'w', 's');
        Input.axes["Horizontal"] = Axis(keys, 'd', 'a');
        Input.axes["Mouse X"] = Axis(keys, 'e', 'q');
        if (keys.Contains('j'))
            Input.buttons.Add("Jump");
        else
            Input.buttons.Remove("Jump");
        Scenes.Run(30);

        string mouse = MouseController.instance ? MouseController.instance.transform.position.ToString() : "-";
        Console.WriteLine($"light {GameController.instance.poolValue:F2}  mouse {mouse}  panel {Scenes.OpenPanel()}");
    }

    static float Axis(string keys, char plus, char minus) => (keys.Contains(plus) ? 1 : 0) - (keys.Contains(minus) ? 1 : 0);
}
