/*
 * Applies pinball table controls each frame from public request flags set by input code: flipper
 * torques, stepwise table tilt and ball launching. Init rebinds the table, finds the fire point
 * and four flippers by tag, and assigns each flipper's owner, with the A flippers going to PlayerA
 * and the B flippers to PlayerB. Update does nothing while enable is false. Flip flags are held
 * rather than consumed, so torque is added every frame they stay set. Tilt flags are cleared once
 * acted on, and the fire flag is cleared when a ball is launched.
 */
using UnityEngine;

public class DeskController : Singleton<DeskController>
{
    public bool enable;
    [SerializeField]
    Transform _desk;
    [SerializeField]
    Transform _firePoint;
    [SerializeField]
    Camera _camera;
    [Header("参数")]
    [SerializeField]
    float angle;
    [SerializeField]
    float cameraSizeMulti;
    [Header("控制信号")]

    [HideInInspector]
    public bool toFlipLA;
    [HideInInspector]
    public bool toFlipRA;
    [HideInInspector]
    public bool toFlipLB;
    [HideInInspector]
    public bool toFlipRB;
    [HideInInspector]
    public bool toFire;
    [HideInInspector]
    public bool toRotateA;
    [HideInInspector]
    public bool toRotateB;

    /// <summary>
    /// Torque magnitude for side A; the left flipper gets +forceA and the right flipper -forceA, so
    /// the two flippers of a pair swing in opposite directions.
    /// </summary>
    public int forceA = 200;
    public int forceB = 200;

    [SerializeField]
    Rigidbody2D FlipperLA;
    [SerializeField]
    Rigidbody2D FlipperRA;
    [SerializeField]
    Rigidbody2D FlipperLB;
    [SerializeField]
    Rigidbody2D FlipperRB;

    /// <summary>
    /// Counts balls launched since the last Init and is compared against
    /// GameManager.Instance.ballCount in Fire.
    /// </summary>
    public int currentBallCount = 0;

    void Update()
    {
        if (enable)
        {
            Flip();
            RotateDesk();
            Fire();
        }
    }

    public void Init(GameObject desk)
    {
        _desk = desk.transform;
        // Resetting the count gives each newly bound table a fresh launch allowance.
        currentBallCount = 0;

        _firePoint = GameObject.FindGameObjectWithTag("FirePoint").transform;
        FlipperLA = GameObject.FindGameObjectWithTag("FliperAL").GetComponent<Rigidbody2D>();
        FlipperLA.GetComponent<Fliper>().Owner = GameManager.PlayerA;
        FlipperRA = GameObject.FindGameObjectWithTag("FliperAR").GetComponent<Rigidbody2D>();
        FlipperRA.GetComponent<Fliper>().Owner = GameManager.PlayerA;
        FlipperLB = GameObject.FindGameObjectWithTag("FliperBL").GetComponent<Rigidbody2D>();
        FlipperLB.GetComponent<Fliper>().Owner = GameManager.PlayerB;
        FlipperRB = GameObject.FindGameObjectWithTag("FliperBR").GetComponent<Rigidbody2D>();
        FlipperRB.GetComponent<Fliper>().Owner = GameManager.PlayerB;
    }


    void Flip()
    {
        if (toFlipLA)
        {
            AddTorque(FlipperLA, forceA);
        }
        if (toFlipRA)
        {
            AddTorque(FlipperRA, -forceA);
        }
        if (toFlipLB)
        {
            AddTorque(FlipperLB, forceB);
        }
        if (toFlipRB)
        {
            AddTorque(FlipperRB, -forceB);
        }
    }

    void RotateDesk()
    {
        // When both sides request a tilt in the same frame, the table is shaken for 0.5 s, and
        // then the two opposing steps below are still applied.
        if (toRotateA && toRotateB)
        {
            iTween.ShakeRotation(_desk.gameObject, iTween.Hash("time", 0.5f, "amount", Vector3.forward * 3f));
            iTween.ShakePosition(_desk.gameObject, iTween.Hash("time", 0.5f, "amount", Vector3.forward * 3f));
        }

        if (toRotateA)
        {
            _desk.Rotate(Vector3.forward * angle);
            // eulerAngles.z lies in [0, 360), so a tilt to the other side reads near 360; the fold
            // maps 350 to 10, making currentAngle the distance from level.
            float currentAngle = Mathf.Abs(_desk.rotation.eulerAngles.z);
            currentAngle = currentAngle < 30f ? currentAngle : 360f - currentAngle;
            // A step that reaches 30° from level is undone and its request dropped; returning
            // skips the B tilt for this frame.
            if (currentAngle >= 30f)
            {
                _desk.Rotate(Vector3.back * angle);
                toRotateA = false;
                return;
            }
            else
            {
                // The camera zooms out with tilt. With cameraSizeMulti 2 and an 18° tilt, the size
                // is 5 * (1 + 0.05 * 2) = 5.5.
                _camera.orthographicSize = 5f * (1 + (currentAngle / 360f) * cameraSizeMulti);
                toRotateA = false;
            }
        }
        if (toRotateB)
        {
            _desk.Rotate(Vector3.back * angle);
            float currentAngle = Mathf.Abs(_desk.rotation.eulerAngles.z);
            currentAngle = currentAngle < 30f ? currentAngle : 360f - currentAngle;
            // Same ±30° limit as A, but with no early return; the request is also dropped when
            // the step is undone.
            if (currentAngle >= 30f)
            {
                _desk.Rotate(Vector3.forward * angle);
                toRotateB = false;
            }
            else
            {
                _camera.orthographicSize = 5f * (1 + (currentAngle / 360f) * cameraSizeMulti);
                toRotateB = false;
            }
        }
    }

    void Fire()
    {
        // currentBallCount starts at 0 in Init, so no more than ballCount balls are launched in a
        // game. If the limit has been reached, toFire stays set.
        if (toFire && currentBallCount < GameManager.Instance.ballCount)
        {
            currentBallCount++;
            Ball b = Ball.CreateBall(GameManager.Instance.GetRandomBall(), _firePoint.position);
            // The launch force is a fixed upward 1000, independent of forceA and forceB.
            b.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 1000);
            toFire = false;
        }
    }


    void AddTorque(Rigidbody2D rigid, float force)
    {
        rigid.AddTorque(force);

    }
}
