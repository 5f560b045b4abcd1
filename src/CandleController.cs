/*
 * When a Player-tagged collider enters its trigger, it reports a true end condition to the game
 * controller, if one exists, then deactivates itself.
 */
using UnityEngine;

public class CandleController : MonoBehaviour
{
    #region Collision Detection

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (GameController.instance)
                GameController.instance.EndConditionMeet(true);
            gameObject.SetActive(false);
        }
    }
    #endregion
}
