using UnityEngine;

public class UiShopBox : MonoBehaviour {
    /// <summary> BG图片 </summary>
    public UISprite sprBG;
    /// <summary> 文字显示”免费“ </summary>
    public UILabel labFreeName;
    public GameObject objFree;
    public GameObject objNotFree;
    /// <summary> 箱子的名称 </summary>
    public UILabel labBoxName;
    /// <summary> 显示单抽的价格 </summary>
    public UILabel labPrice;
    /// <summary> 箱子的图片 </summary>
    public UISprite sprBox;

    /// <summary> 该箱子的id信息 </summary>
    public int boxId;

    public bool isFreeBox;

    public bool IsFreeBox {
        get { return isFreeBox; }
        set {
            isFreeBox = value;
            objFree.SetActive(value);
            objNotFree.SetActive(!value);

            // The free flag drives the background, the free label and which price group is shown,
            // all from one setter.
            sprBG.spriteName = value ? "mianfeishangchengbaoxiangdi": "baoxiangban_1";
            labFreeName.text = value ? Main.config.language.GetInfoByIndex(39120) : string.Empty;
        }
    }

    private void Start() {
        SetInfo();
    }

    public void SetInfo() {
        DefShop.ShopData sd = Main.config.shop.GetDataById(boxId);

        labBoxName.text = sd.boxName;

        // The price is only set when the box is not free; the icon is set either way.
        if (Main.data.bag.GetCount(sd.itemID) > 0) {
            IsFreeBox = true;
        } else {
            IsFreeBox = false;
            labPrice.text = sd.boxPrice.ToString();
        }
        sprBox.spriteName = sd.boxSprName; // ICON设置
        sprBox.MakePixelPerfect();
    }
}
