/*
 * Runs the in-fight chat panel. Open fills the preset phrase items with chat entries for the
 * player's head icon. Chat shows a speech bubble for the local player or the opponent, and Update
 * hides each bubble CHAT_TIME seconds after it appeared. A mute toggle, shown through OpenNoChat,
 * suppresses opponent bubbles while it is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiFightChat : MonoBehaviour
{
    /// <summary>
    /// Seconds a bubble stays on screen.
    /// </summary>
    const int CHAT_TIME = 3;

    public UiFightChatItem[] textItemArray;

    public UISprite playerTextBg;
    public UILabel playerTextLabel;

    public UISprite npcTextBg;
    public UILabel npcTextLabel;

    public UIEventListener onSpeakListener;
    public UILabel onSpeakLabel;

    public bool isOpen = false;
    public bool isOpenNoChat = false;
    private bool isNoChat = false;

    /// <summary>
    /// Time a bubble was shown; 0 means no bubble is waiting to be hidden.
    /// </summary>
    private float startMyTime = 0f;
    private float startNpcTime = 0f;

	// Use this for initialization
	void Awake ()
    {
        onSpeakListener.onClick = NoSpeakClick;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        float now = Time.time;

        if (startMyTime != 0f && now - startMyTime >= CHAT_TIME)
        {
            playerTextBg.gameObject.SetActive(false);
            startMyTime = 0f;
        }

        if (startNpcTime != 0f && now - startNpcTime >= CHAT_TIME)
        {
            npcTextBg.gameObject.SetActive(false);
            startNpcTime = 0f;
        }
    }

    private void NoSpeakClick(GameObject _obj)
    {
        // Each click flips the mute flag and hides the toggle; OpenNoChat picks the label from the
        // new state the next time it is shown.
        if (!isNoChat)
        {
            isNoChat = true;
        }
        else
        {
            isNoChat = false;
        }

        CloseNoChat();
    }

    public void Open()
    {
        if (textItemArray != null)
        {
            int headIcon = int.Parse(Main.data.character.headicon);

            isOpen = true;

            List<DefChat.ChatData> _chatList = Main.config.chat.GetChatDataList(1, headIcon);

            if (_chatList != null)
            {
                // Random entries are removed until the list is no longer than the item array, so
                // each Open shows a random subset.
                while (_chatList.Count > textItemArray.Length)
                {
                    _chatList.RemoveAt(UnityEngine.Random.Range(0, _chatList.Count));
                }
            }

            for (int i = 0; i < textItemArray.Length; i++)
            {
                textItemArray[i].gameObject.SetActive(true);
                textItemArray[i].SetInfo(_chatList[i]);
            }
        }
    }

    public void Close()
    {
        if (textItemArray != null)
        {
            isOpen = false;

            for (int i = 0; i < textItemArray.Length; i++)
            {
                textItemArray[i].gameObject.SetActive(false);
            }
        }
    }

    public void OpenNoChat()
    {
        isOpenNoChat = true;

        onSpeakListener.gameObject.SetActive(true);

        if (!isNoChat)
        {
            onSpeakLabel.text = Main.config.language.GetInfoByIndex(1046);
        }
        else
        {
            onSpeakLabel.text = Main.config.language.GetInfoByIndex(1047);
        }
    }

    public void CloseNoChat()
    {
        isOpenNoChat = false;

        onSpeakListener.gameObject.SetActive(false);
    }

    public void Chat(int _playerID, int _chatID)
    {
        DefChat.ChatData data = Main.config.chat.GetChatData(_chatID);

        // The local player's own messages are always handled; the opponent's are skipped entirely
        // while muted, timer included.
        if (Main.data.character.ID == _playerID)
        {
            startMyTime = Time.time;

            // Only type 1 carries text; other types restart the timer but show nothing new.
            if (data.type == 1)
            {
                playerTextBg.gameObject.SetActive(true);
                playerTextLabel.text = data.text;
            }
        }
        else
        {
            if (!isNoChat)
            {
                startNpcTime = Time.time;

                if (data.type == 1)
                {
                    npcTextBg.gameObject.SetActive(true);
                    npcTextLabel.text = data.text;
                }
            }
        }
    }
}
