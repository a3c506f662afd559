using UnityEngine;

/// <summary>
/// Floating heal or damage number: rises 60 units and is destroyed after LIFE_TIME seconds.
/// </summary>
public class FightUiPlayerHpBar : MonoBehaviour
{
    private const float LIFE_TIME = 1f;

    public UILabel valueLabel;

    public void SetInfo(string _value)
    {
        valueLabel.text = _value;
        Vector3 pos = transform.localPosition;
        TweenPosition.Begin(gameObject, LIFE_TIME, new Vector3(pos.x, pos.y + 60, pos.z));
        Invoke("_destroySelf", LIFE_TIME);
    }

    void _destroySelf()
    {
        NGUITools.Destroy(gameObject);
    }
}
