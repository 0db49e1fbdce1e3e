/*
 * Holds one player's score and round time. Setting Score updates the linked UI text and plays a
 * one-second iTween punch-scale on it, while setting RoundTime only stores the value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [SerializeField]
    private Text _scoreText;

    [SerializeField, SetProperty("Score")]
    private int _score;
    public int Score
    {
        get => _score;
        set
        {
            _score = value;
            _scoreText.text = _score.ToString();
            iTween.PunchScale(_scoreText.gameObject,
                iTween.Hash("time", 1f, "amount", new Vector3(1.1f, 1.1f, 1f)));
        }
    }
    [SerializeField, SetProperty("RoundTime")]
    private int _roundTime;
    public int RoundTime
    {
        get => _roundTime;
        set
        {
            _roundTime = value;
        }
    }
}
