/*
 * Shows as the score the straight-line distance of the ball from where it stood at Start, rounded
 * to a whole number and refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text ScoreText;
    public Transform Ball;
    Vector2 startingPosition;

    void Start()
    {
        startingPosition = Ball.position;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector2.Distance(startingPosition, Ball.position);
        ScoreText.text = distance.ToString("F0");
    }
}
