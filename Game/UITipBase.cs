/*
 * Tip panel that Open shows and stamps with the current time; when isAutoHide is set, Update
 * closes it once hideTime seconds have passed. Close clears the stamp, which stops the timer until
 * the next Open.
 */
using UnityEngine;

public class UiTipBase : MonoBehaviour
{
    protected float startTime;

    public float hideTime = 1;
    public bool isAutoHide = true;

    void Awake()
    {
    }
    void Start ()
    {
    }
	void Update()
    {
        if (gameObject.activeSelf)
        {
            // A start time of zero means the panel was not opened through Open, so the timer is
            // skipped.
            if (startTime != 0 && isAutoHide && (Time.time - startTime) >= hideTime)
            {
                Close();
            }
        }
    }
    public virtual void Open()
    {
        startTime = Time.time;
        gameObject.SetActive(true);
    }
    public virtual void Close()
    {
        startTime = 0;
        gameObject.SetActive(false);
    }
}
