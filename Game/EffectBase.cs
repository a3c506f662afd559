/*
 * Timed effect base. Start records the start time, and each Update sets isDel once effTime seconds
 * have passed. Finish sets isDel at once. Nothing here destroys the object.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    public float effTime;
    private float startTime;
    public bool isDel = false;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        startTime = Time.time;
    }

    protected virtual void Update()
    {
        float t = Time.time;
        if (t - startTime >= effTime)
        {
            isDel = true;
        }
    }

    protected virtual void Finish()
    {
        isDel = true;
    }
}
