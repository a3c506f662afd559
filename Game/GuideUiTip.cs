using UnityEngine;

/// <summary> 引导指示Tip </summary>
public class GuideUiTip : MonoBehaviour {
    /// <summary> 组合，描述+箭头 </summary>
    public GameObject tip;
    /// <summary> 描述文字 </summary>
    public UILabel desLabel;
    /// <summary> 图片描述 </summary>
    public UISprite spr;

    float targetX = 0;
    float moveSpeed = 15.0f;
    bool isMoving = false;

    void Awake() {

    }

    void Start() {

    }

    void Update() {
        Moving();
    }

    /// <summary> 根据描述信息，构造信息属性 </summary>
    /// <param name="_location"></param>
    public void SetInfo(int _location, string _des) {
        Vector3 _pos = tip.transform.localPosition;

        // Locations 1 and 2 are the upper row, 3 and 4 the lower; the odd ones start at the right
        // and slide left, the even ones start at the left and slide right. Other values leave the
        // tip where it is and idle.
        if (_location == 1 || _location == 2) {
            _pos.y = 797;
            isMoving = true;
            if (_location == 1) {
                _pos.x = 530;
                targetX = 0;
                // The sign is flipped on each call, so calling SetInfo twice on one tip with
                // location 1 or 3 makes it jump straight to targetX instead of sliding.
                moveSpeed = -moveSpeed;
            } else if (_location == 2) {
                _pos.x = -785;
                targetX = 0;
            }
        } else if (_location == 3 || _location == 4) {
            _pos.y = -8;
            isMoving = true;
            if (_location == 3) {
                _pos.x = 530;
                targetX = 0;
                moveSpeed = -moveSpeed;
            } else if (_location == 4) {
                _pos.x = -785;
                targetX = 0;
            }
        }

        if (tip != null) {
            tip.transform.localPosition = _pos;
        }
        if (desLabel != null) {
            desLabel.text = _des;
        }
    }

    public void SetInfo(string _name) {
        if (spr != null) {
            spr.spriteName = _name;
        }
    }

    void Moving() {
        // The tip moves only while isMoving is set, and stops once it reaches targetX.
        if (isMoving && tip != null) {
            Vector3 v3 = tip.transform.localPosition;
            if (moveSpeed > 0) {
                // Each frame moves 15 units, and the last step snaps to the target so it never
                // overshoots.
                if (v3.x + moveSpeed >= targetX) {
                    v3.x = targetX;
                    isMoving = false;
                } else {
                    v3.x += moveSpeed;
                }
            } else {
                if (v3.x + moveSpeed <= targetX) {
                    v3.x = targetX;
                    isMoving = false;
                } else {
                    v3.x += moveSpeed;
                }
            }
            tip.transform.localPosition = v3;
        }
    }


}
