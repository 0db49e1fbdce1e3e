/*
 * Base class for table devices. The trigger and collision callbacks filter contacts by tag, store
 * the ball, and dispatch to OnEnter, OnStay or OnExit, which subclasses override. The default
 * OnEnter runs Interact, then scoring, animation and sound. Which callbacks apply depends on
 * whether the device's own Collider2D is a trigger, checked at each event. Launch and Trigge delay
 * a force or another device's Interact through coroutines, so the object must be active when they
 * are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add these components, and Awake relies on them when it reads the
/// AudioSource clip and the collider.
/// </summary>
[RequireComponent(typeof(Rigidbody2D), typeof(Collider2D))]
[RequireComponent(typeof(Animation), typeof(AudioSource))]
/// <summary>
/// 设备基类
/// 包含函数：
///     Interact 设备的回调功能
///     触发器回调函数
///     音视参数等
///     碰撞Rigidbody 触发器不计算碰撞体
/// </summary>
public abstract class Device : MonoBehaviour
{
    //对结算界面做特效
    [SerializeField]
    protected bool toPunch;

    /// <summary>
    /// A gate that subclasses use to ignore repeats until they are re-armed. The base class never
    /// reads it.
    /// </summary>
    [SerializeField]
    protected bool enable = true;

    /// <summary>
    /// Only colliders with this tag count, and all six contact callbacks ignore the rest.
    /// </summary>
    [SerializeField]
    protected string _tagName = "Ball";

    protected Animation _anim;

    protected AudioClip _audio;

    /// <summary>
    /// Cached in Awake and read at every contact to decide whether the trigger callbacks or the
    /// collision callbacks apply.
    /// </summary>
    private Collider2D _collider;

    /// <summary>
    /// 设备字段
    /// </summary>
    //0、飞出速度
    [SerializeField]
    protected float _launchForce = 1000f;
    //1、回调使用的球
    [SerializeField]
    protected Ball ball;
    /// <summary>
    /// Points per scoring call. Zero disables both the popup and the credit in AddScore.
    /// </summary>
    [Header("设备字段")]
    [SerializeField]
    protected int score;

    /// <summary>
    /// 设备的回调功能
    /// </summary>
    public abstract void Interact();

    /// <summary>
    /// 无需引用，创建设备（UI）
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    public static Device CreateDevice(GameObject prefab, Vector2 position) {
        // Instantiated directly, not pooled, which matches DestorySelf using Destroy. Returns null
        // if the prefab has no Device.
        GameObject device = Instantiate(prefab, position, Quaternion.identity);
        return device.GetComponent<Device>();
    }

    protected virtual void Awake()
    {
        _anim = GetComponent<Animation>();
        // Only the clip is kept. Playback goes through SoundManager's effects source, not through
        // this AudioSource.
        _audio = GetComponent<AudioSource>().clip;
        _collider = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (_collider.isTrigger && collider.CompareTag(_tagName)) {
            // ball is overwritten on every matching contact. With several balls touching, it holds
            // whichever one reported last, and every subclass acts on that one.
            ball = collider.GetComponent<Ball>();
            OnEnter();
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (_collider.isTrigger && collider.CompareTag(_tagName)) {
            ball = collider.GetComponent<Ball>();
            OnExit();
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_collider.isTrigger && collider.CompareTag(_tagName)) {
            ball = collider.GetComponent<Ball>();
            OnStay();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!_collider.isTrigger && collision.collider.CompareTag(_tagName)) {
            ball = collision.collider.GetComponent<Ball>();
            // The punch-scale effect runs only on solid collisions, never on trigger entries.
            if (toPunch)
                iTween.PunchScale(gameObject, iTween.Hash("time", 0.5f, "amount", new Vector3(1.05f, 1.05f, 1f)));
            OnEnter();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (!_collider.isTrigger && collision.collider.CompareTag(_tagName)) {
            ball = collision.collider.GetComponent<Ball>();
            OnExit();
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (!_collider.isTrigger && collision.collider.CompareTag(_tagName)) {
            ball = collision.collider.GetComponent<Ball>();
            OnStay();
        }
    }

    /// <summary>
    /// 加分
    /// </summary>
    /// <returns></returns>
    public virtual void AddScore()
    {
        // Unowned balls score nothing: with no beater, both the popup and the credit are skipped.
        if (ball.beater && score != 0) {
            UIManager.Instance.CreateWorldTextPopupWithRandomColor(score.ToString(), ball.transform.position);
            ball.beater.Score += score;
        }
    }
    /// <summary>
    /// 人走进/走出/走在设备有效范围
    /// </summary>
    /// <returns></returns>
    public virtual void OnEnter()
    {
        Debug.Log(Time.time.ToString()+" "+this+" Enter");
        // Interact runs before AddScore, so a device that sets score inside Interact, such as
        // HoleLauncher, credits the newly set value.
        Interact();
        AddScore();
        PlayAnimation();
        PlayAudio();
    }

    public virtual void OnExit()
    {
        Debug.Log(Time.time.ToString()+" "+this+" Exit");
    }

    public virtual void OnStay()
    {
        Debug.Log(Time.time.ToString()+" "+this+" Stay");
    }
        

    /// <summary>
    /// 销毁设备
    /// </summary>
    public virtual void DestorySelf()
    {
        // Destroys the whole GameObject. Unity then stops its coroutines, so any launch or delayed
        // trigger still waiting is dropped.
        Destroy(gameObject);
    }

    /// <summary>
    /// 播放动效
    /// </summary>
    public virtual void PlayAnimation()
    {
        if (_anim)
        {
            _anim.Play();
        }

    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public virtual void PlayAudio()
    {
        if (_audio)
        {
            SoundManager.Instance.PlaySound(_audio);
        }
    }

    /// <summary>
    /// 推球弹开
    /// </summary>
    public virtual void Launch(Vector2 direction, float time = 0)
    {
        // The force lands on a later frame even when time is 0, because the coroutine yields on
        // WaitForSeconds before acting.
        StartCoroutine(ToLaunch(direction, time));
    }

    /// <summary>
    /// 触发另一设备
    /// </summary>
    public virtual void Trigge(Device trigger, float time = 0)
    {
        StartCoroutine(ToTrigge(trigger,time));
    }

    /// <summary>
    /// 多久后施加推力，通过方向控制反弹方向
    /// </summary>
    /// <param name="time">时间</param>
    /// <returns></returns>
    public virtual IEnumerator ToLaunch(Vector2 direction, float time = 0)
    {
        yield return new WaitForSeconds(time);
        // The ball is read after the wait, so the push goes to whatever ball the field holds then.
        if (ball != null)
        {
            // direction scales each axis of the normalized velocity, so Vector2.one keeps the
            // heading. A ball moving at (3,4) with force 1000 gets (600,800). A ball at rest
            // normalizes to zero and gets no force.
            ball.rb.AddForce(ball.rb.velocity.normalized * _launchForce * direction);
        }
    }

    /// <summary>
    /// 多久后出发触发器
    /// </summary>
    /// 
    public virtual IEnumerator ToTrigge(Device trigger, float time = 0)
    {
        yield return new WaitForSeconds(time);
        // Precondition: trigger must be assigned, because it is used without a check.
        trigger.Interact();       
    }

    public override string ToString()
    {
        // The debug logs in OnEnter, OnExit and OnStay print this, so they show the GameObject's
        // name.
        return name;
    }
}
