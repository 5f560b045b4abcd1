/*
 * Shows credits at random: ShowACredit fires the animator's Credit trigger, and NewCredit moves
 * and tilts the panel and fills it with a randomly chosen title and name.
 */
using UnityEngine;
using TMPro;

public class RandomCredits : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] TextMeshProUGUI titleField;
    [SerializeField] TextMeshProUGUI nameField;

    [SerializeField] Credit[] credits;

    [System.Serializable]
    public class Credit
    {
        public string title;
        public string name;
    }

    RectTransform rectTransform;
    private void Awake()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
    }

    public void ShowACredit()
    {
        animator.SetTrigger("Credit");
    }

    public void NewCredit()
    {
        // Both anchors collapse to one random point in the middle 60% of the parent, so the panel
        // sits at that spot. It is then rotated by -30 to 30 degrees.
        rectTransform.anchorMin = new Vector2(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f));
        rectTransform.anchorMax = rectTransform.anchorMin;
        rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-30, 30.0f)));
        int index = Random.Range(0, credits.Length);
        titleField.text = credits[index].title;
        nameField.text = credits[index].name;
    }
}
