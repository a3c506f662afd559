/*
 * One preset chat phrase button. SetInfo stores the entry's ID, and a click sends that ID as a
 * fight chat command and closes the chat panel through the fight head UI.
 */
using UnityEngine;

public class UiFightChatItem : MonoBehaviour
{
    public UILabel label;

    public UIEventListener listener;

    public int index = 0;

    private int chatID = 0;

    void Awake()
    {
        if (listener != null)
        {
            listener.onClick = ItemClick;
        }
    }

	void Start ()
    {
	
	}

    public void SetInfo(DefChat.ChatData _data)
    {
        chatID = _data.ID;

        if (_data.type == 1)
        {
            label.text = _data.text;
        }
    }

    private void ItemClick(GameObject _obj)
    {
        Main.cmd.fight.Chat(chatID);
        Main.scene.fight.ui.head.CloseChat();
    }
}
