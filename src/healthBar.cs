/*
 * Builds its own screen-space overlay canvas in Awake, holding one black 14-point Arial label.
 * Each frame the label shows the game's pool as whole lights.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthBar : MonoBehaviour
{
    Text text;

    void Awake()
    {
        Font arial;
        arial = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");

        GameObject can = new GameObject();
        can.name = "Canvas";
        can.AddComponent<Canvas>();
        can.AddComponent<CanvasScaler>();
        can.AddComponent<GraphicRaycaster>();

        can.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;

        GameObject textObject = new GameObject();
        textObject.transform.parent = can.transform;
        textObject.AddComponent<Text>();

        this.text = textObject.GetComponent<Text>();
        this.text.font = arial;
        this.text.text = "Light Strength: ";
        this.text.fontSize = 14;

        // set color of text
        this.text.color = Color.black;

        // set position
        this.text.alignment = TextAnchor.MiddleCenter; // center the text
        RectTransform rect = this.text.GetComponent<RectTransform>();
        // Local position is relative to the canvas centre, placing the 600 by 200 label up and to
        // the left.
        rect.localPosition = new Vector3(-320, 200, 0);

        // set size of text
        rect.sizeDelta = new Vector2(600, 200);
    }

    // Update is called once per frame
    void Update()
    {
        // poolLights rounds the pool up, so 0.2 remaining still reads 1; with no GameController
        // the label keeps its initial text.
        if (GameController.instance)
            text.text = "Light Strength: " + GameController.instance.poolLights;
    }
}
