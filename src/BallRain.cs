/*
 * Spawns a random ball every repeatTime seconds while enabled. There is one initial wait before
 * the first ball. Each ball is placed at a random x within _xClamp and a y picked from _posArray,
 * and balls placed below y = 0 get a random upward force within _forceClamp.
 */
using System.Collections;
using UnityEngine;



public class BallRain : MonoBehaviour
{
    [SerializeField]
    private float[] _posArray;
    [SerializeField]
    private Vector2 _xClamp;
    [SerializeField]
    private Vector2 _forceClamp;
    [SerializeField]
    private float repeatTime;
    private void OnEnable()
    {
        StartCoroutine(BiuBiuPong());
    }
    private void OnDisable()
    {
        // Ends the spawn loop; re-enabling starts it over with the initial wait.
        StopAllCoroutines();
    }
    IEnumerator BiuBiuPong()
    {
        yield return new WaitForSeconds(repeatTime);
        do
        {
            var ball = Ball.CreateBall(GameManager.Instance.GetRandomBall(),
                new Vector2(Random.Range(_xClamp.x, _xClamp.y),_posArray.GetRandomElement()));

            if (ball.transform.position.y < 0)
            {
                var forceMagnitude = Random.Range(_forceClamp.x, _forceClamp.y);
                ball.GetComponent<Rigidbody2D>().AddForce(Vector2.up * forceMagnitude);
            }

            yield return new WaitForSeconds(repeatTime);
        } while (true);
    }
}
