/*
 * Each time it is enabled, scrolls the panel with iTween to a y equal to its own height plus half
 * the screen height, taking distance divided by speed seconds; disabling resets its anchored
 * position to zero.
 */
using UnityEngine;

public class CreditsMove : MonoBehaviour
{
    [SerializeField]
    private float speed = 10f;
    [SerializeField]
    private iTween.EaseType easeType = iTween.EaseType.linear;

    private RectTransform rectTransform;

    private float height;
    private float screenHeight;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        height = rectTransform.sizeDelta.y;
        screenHeight = Screen.height;
    }
    private void OnEnable()
    {
        print(Screen.height);
        // For example, height 1000 and screen height 800 give targetY 1400, so the move takes 140
        // s at speed 10.
        var targetY = height + screenHeight * 0.5f;
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "easetype", easeType,
                "time", targetY / speed,
                "y", targetY
                ));
    }
    private void OnDisable()
    {
        rectTransform.anchoredPosition = Vector2.zero;
    }
}
