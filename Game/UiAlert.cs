using UnityEngine;

/// <summary>
/// Holds only inspector references and has no behaviour of its own.
/// </summary>
public class UiAlert : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;
    /// <summary>
    /// 确认按钮
    /// </summary>
    public GameObject ConfirmBtn;
    /// <summary>
    /// 提示内容
    /// </summary>
    public UILabel DescLabel;
    /// <summary>
    /// 确认按钮文字
    /// </summary>
    public UILabel labBtn;
}
