/*
 * Moves an effect along a randomised Bezier path by chaining one TweenPosition through precomputed
 * points. The path is sampled into _list, each leg tweens to _list[_index], and each finish
 * callback advances _index and re-enables the tween for the next leg. StartMove ends by calling
 * Finish, and MoveStart ends by handing the tween a caller's delegate. MoveMiddleStart takes a
 * separate two-leg route that ends by destroying the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectFly : EffectBase
{
    /// <summary>
    /// The path length divided by _speed caps the duration: the move takes the smaller of that
    /// value and the requested duration.
    /// </summary>
    private float _speed = 30f;
    /// <summary>
    /// StartMove samples this many points (50) unless MoveStart has already set the value to 30 on
    /// this object.
    /// </summary>
    private int _count = 50;
    protected TweenPosition tp;
    private Bezier myBezier;
    private List<Vector3> _list = new List<Vector3>();
    /// <summary>
    /// _index is the point the current leg heads for. It starts at 0 and nothing here resets it.
    /// </summary>
    private int _index;
    private Vector3 targetPos = Vector3.zero;
    //特效的父Transform
    private Transform parent;
    //需要转动
    private bool needLookTarget = false;

    protected override void Awake()
    {
    }

    /// <summary>
    /// Start and Update override EffectBase without calling it, so the base timer never runs; isDel
    /// is set only through Finish.
    /// </summary>
    protected override void Start()
    {
        if (Main.scene.fight != null)
        {
            parent = Main.scene.fight.effect.GetEffectLayer();
        }
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// The Z angle is the atan of the A-to-B slope in degrees, minus 90 when B is to the right and
    /// plus 90 when B is to the left. Example: A (0,0) and B (10,10) give atan(1) = 45, and 45 - 90
    /// = -45.
    /// </summary>
    private void LookAtTarget(Vector3 _posB)  //B点坐标
    {
        Vector3 _posA = gameObject.transform.localPosition;
        // If B shares A's x or y, no branch matches and the rotation stays at 1 degree.
        float angle = 1;
        if (_posB.y > _posA.y && _posB.x > _posA.x)
        {
            angle = (180 / Mathf.PI) * Mathf.Atan((_posA.y - _posB.y) / (_posA.x - _posB.x)) - 90;
        }
        else if (_posB.y > _posA.y && _posB.x < _posA.x)
        {
            angle = (180 / Mathf.PI) * Mathf.Atan((_posA.y - _posB.y) / (_posA.x - _posB.x)) + 90;
        }
        else if (_posB.y < _posA.y && _posB.x < _posA.x)
        {
            angle = (180 / Mathf.PI) * Mathf.Atan((_posA.y - _posB.y) / (_posA.x - _posB.x)) + 90;
        }
        else if (_posB.y < _posA.y && _posB.x > _posA.x)
        {
            angle = (180 / Mathf.PI) * Mathf.Atan((_posA.y - _posB.y) / (_posA.x - _posB.x)) - 90;
        }
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    public void SetLookTarget()
    {
        needLookTarget = true;
    }

    /// <summary>
    /// 实现运动开始的方法
    /// </summary>
    /// <param name="_startPos"></param>
    /// <param name="_endPos"></param>
    /// <param name="_duration"></param>
    public void StartMove(Vector3 _startPos, Vector3 _endPos, float _duration = 2f)
    {
        this.targetPos = _endPos;
        float dis = Vector3.Distance(_startPos, _endPos);
        // Example: a 500-unit path gives 500 / 30 = 16.6667 s, so the default 2 s wins; a 30-unit
        // path gives 1 s.
        float mTime = float.Parse((dis / this._speed).ToString("f4"));
        _duration = Mathf.Min(mTime, _duration);

        // The Bezier is built from the start point, a random point (x between -400 and 600, y 100
        // below the start), the local origin and the end point.
        myBezier = new Bezier(_startPos, new Vector3(Random.Range(-400f, 600f), _startPos.y - 100, 0f), Vector3.zero, _endPos);

        this._list.Clear();
        // t runs 0.02, 0.04 … 1.0, so there are 50 points and t = 0 is left out; each leg starts
        // from the current position.
        for (int i = 1; i <= this._count; ++i)
        {
            Vector3 mVec3 = this.myBezier.GetPointAtTime(i * (1.0f / _count));
            this._list.Add(mVec3);
        }

        // The tween is configured only while tp is null, so this setup happens once per object.
        if (null == this.tp)
        {
            this.tp = this.gameObject.AddComponent<TweenPosition>();
            this.tp.from = this.transform.localPosition;
            this.tp.to = this._list[this._index];
            // Each leg gets an equal share of the time: 2 s / 50 points = 0.04 s per leg.
            this.tp.duration = _duration / _list.Count;
            this.tp.eventReceiver = gameObject;
            this.tp.callWhenFinished = "MoveEnd";
        }
        if (needLookTarget)
        {
            this.LookAtTarget(this._list[this._index]);
        }
    }

    private void MoveEnd()
    {
        // Runs after each leg and advances one point. Once _index reaches the last point (49 of
        // 50), the final leg calls Finish instead of MoveEnd, so _list is never read past its end.
        this._index += 1;
        this.tp.from = this.transform.localPosition;
        this.tp.to = this._list[this._index];

        if (this._index == this._list.Count - 1)
        {
            this.tp.callWhenFinished = "Finish";
        }
        if (needLookTarget)
        {
            this.LookAtTarget(this._list[this._index]);
        }
        this.tp.enabled = true;
    }

    #region 移动一个中央位置Start


    public void MoveMiddleStart(Vector3 endPos, Vector3 finalPos, float duration)
    {
        StartCoroutine(_waitTimeStartEffect(endPos, finalPos, duration));
    }

    private IEnumerator _waitTimeStartEffect(Vector3 endPos, Vector3 finalPos, float duration)
    {
        // The random 0 to 0.3 s delay staggers effects started together. If tp already exists,
        // nothing follows the delay.
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        if (null == this.tp)
        {
            this.tp = this.gameObject.AddComponent<TweenPosition>();
            this.tp.from = this.transform.localPosition;
            this.tp.to = endPos;
            this.tp.duration = duration;
            this.tp.enabled = true;
            EventDelegate ev = new EventDelegate();
            ev.target = this;
            ev.methodName = "_toFinalPos";
            // The delegate is resolved by method name, and parameters[0] carries finalPos into
            // _toFinalPos when this tween finishes.
            ev.parameters[0] = new EventDelegate.Parameter(finalPos);
            this.tp.SetOnFinished(ev);
        }
    }

    private void _toFinalPos(Vector3 finalPos)
    {
        // Destroy removes the old tween at the end of the frame, while the new tween is added
        // right away.
        if (null != this.tp)
        {
            Destroy(this.tp);
        }

        this.LookAtTarget(finalPos);
        this.tp = this.gameObject.AddComponent<TweenPosition>();
        // Tangents of 0 at the start and 2 at the end make the move start slowly and speed up into
        // finalPos.
        Keyframe y1 = new Keyframe(0, 0, 0, 0);
        Keyframe y2 = new Keyframe(1, 1, 2, 2);
        AnimationCurve curve = new AnimationCurve(new[] { y1, y2 });
        this.tp.animationCurve = curve;
        this.tp.from = this.transform.localPosition;
        this.tp.to = finalPos;
        this.tp.duration = 0.5f;
        this.tp.enabled = true;
        // The object is destroyed on a timer that matches the tween's 0.5 s, not on a finish
        // callback.
        Invoke("_waitTimeDestroy", this.tp.duration);
    }

    private void _waitTimeDestroy()
    {
        NGUITools.Destroy(this.gameObject);
    }
    #endregion
    /// <summary>
    /// 配合的移动开启
    /// </summary>
    /// <param name="_startPos">Start position.</param>
    /// <param name="_endPos">End position.</param>
    /// <param name="_duration">Duration.</param>
    /// <param name="delMethod">Del method.</param>
    /// <param name="isUniform">Is uniform.</param>

    public void MoveStart(Vector3 _startPos, Vector3 _endPos, float _duration, EventDelegate delMethod = null, bool isUniform = true)
    {
        float dis = Vector3.Distance(_startPos, _endPos);
        float mTime = float.Parse((dis / this._speed).ToString("f4"));
        _duration = Mathf.Min(mTime, _duration);
        myBezier = new Bezier(_startPos, new Vector3(Random.Range(-300f, 300f), _startPos.y - 100, 0f), Vector3.zero, _endPos);
        this._list.Clear();
        // _count stays at 30 afterwards, so a later StartMove on this object also samples 30
        // points.
        this._count = 30;
        for (int i = 1; i <= this._count; ++i)
        {
            Vector3 mVec3 = this.myBezier.GetPointAtTime(i * (1.0f / this._count));
            this._list.Add(mVec3);
        }
        if (null == this.tp)
        {
            this.tp = this.gameObject.AddComponent<TweenPosition>();
            this.tp.from = this.transform.localPosition;
            this.tp.to = this._list[this._index];
            this.tp.duration = _duration / _list.Count;
            EventDelegate ev = new EventDelegate();
            ev.target = this;
            ev.methodName = "_endMove";
            // delMethod and isUniform are handed to _endMove on every leg.
            ev.parameters[0] = new EventDelegate.Parameter(delMethod);
            ev.parameters[1] = new EventDelegate.Parameter(isUniform);
            this.tp.SetOnFinished(ev);
        }
    }

    private void _endMove(EventDelegate dealMethod = null, bool isUniform = true)
    {
        // When isUniform is false, the second half steps two points per equal-time leg and so
        // moves faster. With 30 points, the steps run 1 … 15, 16, then 18, 20 … 28, 30.
        if (!isUniform)
        {
            if (this._index > this._list.Count / 2)
            {
                this._index += 2;
            }
            else
            {
                this._index += 1;
            }
        }
        else
        {
            this._index += 1;
        }
        this.tp.from = this.transform.localPosition;
        // An _index past the end (30 in the trace above) is clamped to the last point.
        if (this._index < this._list.Count)
        {
            this.tp.to = this._list[this._index];
        }
        else
        {
            this.tp.to = this._list[this._list.Count - 1];
        }

        if (_index >= this._list.Count - 1)
        {
            // Clearing onFinished removes the _endMove loop. If dealMethod is null, the tween
            // simply stops after the last leg.
            this.tp.onFinished.Clear();
            if (dealMethod != null)
            {
                this.tp.SetOnFinished(dealMethod);
            }
        }
        this.tp.enabled = true;
    }

    protected override void Finish()
    {
        base.Finish();
    }
}
