/*
 * Each frame, mirrors the game controller's normalized pool value into a light slider and an
 * inverse vignette size.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGame_PanelController : MonoBehaviour
{
    [Header("LightMeter")]
    [SerializeField] Image lightVinette;
    [SerializeField] Slider lightSlider;

    private void Awake()
    {
        // Works on a copy so that setting _vSize doesn't change the shared material asset.
        lightVinette.material = Instantiate(lightVinette.material);
    }

    void Update()
    {
        LightUpdate();
    }

    private void LightUpdate()
    {
        if (GameController.instance)
        {
            lightVinette.material.SetFloat("_vSize", 1 - GameController.instance.normalizedPoolValue);
            lightSlider.value = GameController.instance.normalizedPoolValue;
        }
    }
}
