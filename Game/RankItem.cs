/*
 * Fills one leaderboard row from a PlayerFCRanking record and makes the row open that player's
 * details when tapped. SetInfo is the single entry point. It writes the name, union, VIP marker
 * and score, and requests the head texture through a callback set on Main.monoTool. It then picks
 * the rank-change arrow and colour, and hands the rank badge and row background to _setRankInfo
 * and the score-based head frame to SetIconFrame. The playerId it stores is what _itemClick later
 * sends to the player-detail command.
 */
using UnityEngine;
using VALBEZA;

public class RankItem : MonoBehaviour
{
    public GameObject ObjIsVip;
    public UISprite SprIconFrame;

    public UITexture texHead;
    public UILabel labPlayerName;
    public UILabel labUnionName;
    public UILabel labRankVariation;
    public UILabel labRankIndex;
    public UILabel labScore;
    public UISprite spriteRank;
    public UISprite sprBG;
    public UISprite sprRankVariation;

    /// <summary>
    /// Copied from the ranking record in SetInfo and read by _itemClick; it stays zero until
    /// SetInfo has run.
    /// </summary>
    public int playerId;

    public void SetInfo(PlayerFCRanking info, bool isShowRankVariation = true)
    {
        playerId = info.playerId;
        labPlayerName.text = info.name;                     //名字
        labUnionName.text = info.unionname;                 //帮派
        ObjIsVip.SetActive(info.vipLevel != 0);
        //头像改变方法
        Main.monoTool.GetHeadIcon = _setIconTex;
        // The request relies on the GetHeadIcon callback assigned just above to route the loaded
        // texture into this row's texHead.
        Main.monoTool.GetPlayerHeadIcon(info.iconid.ToString());
        if (isShowRankVariation)
        {
            sprRankVariation.enabled = true;
            labRankVariation.gameObject.SetActive(true);
            //排名升降
            if (info.lastRank != 0)
            {
                // A smaller rank number is better, so a rank below lastRank is a rise: lastRank 7
                // and rank 4 show the rise sprite with a green "3".
                if (info.rank < info.lastRank)
                {
                    sprRankVariation.spriteName = "sheng";
                    labRankVariation.color = Color.green;
                    labRankVariation.text = (info.lastRank - info.rank).ToString();
                }
                else if (info.rank > info.lastRank)
                {
                    // A fall shows the difference in red: lastRank 4 and rank 9 show "5".
                    labRankVariation.color = Color.red;
                    sprRankVariation.spriteName = "jiang";
                    labRankVariation.text = (info.rank - info.lastRank).ToString();
                }
                else
                {
                    // An unchanged rank hides the arrow and empties the label, but the label
                    // object stays active.
                    sprRankVariation.enabled = false;
                    labRankVariation.text = string.Empty;
                }
            }
            else if (info.lastRank == 0)
            {
                // A lastRank of 0 is treated as having no previous ranking, so no change is shown.
                sprRankVariation.enabled = false;
                labRankVariation.text = string.Empty;
            }
        }
        else//排行榜
        {
            // Here the label object is deactivated rather than emptied; the other branch
            // reactivates it, so a reused row can switch between the two modes.
            sprRankVariation.enabled = false;
            labRankVariation.gameObject.SetActive(false);
        }
        _setRankInfo(info.rank);                            //排名
        labScore.text = info.pvpPoint.ToString();           //积分

        // The head frame follows the score, not the rank: the fight-model config maps pvpPoint to
        // a stage whose headFrame sprite name is used.
        ConfigFightModel.PvpScoreInfo pinfo = Main.config.fightModel.GetStageScoreInfo(info.pvpPoint);
        SetIconFrame(pinfo.headFrame);

        // Plain assignment to onClick replaces any earlier handler, so calling SetInfo again on a
        // reused row does not stack click handlers.
        UIEventListener.Get(gameObject).onClick = _itemClick;
        Main.monoTool.AddBtnSound(gameObject, "Sound/ButtonDown");
    }

    void _setIconTex(UnityEngine.Texture tex)
    {
        texHead.mainTexture = tex;
    }

    void _itemClick(GameObject obj)
    {
        Main.sound.PlayBtnAudio();
        Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
        // This row sets isShowControlFriend to true before requesting details; the history row's
        // right-side button sets it to false.
        Main.data.friends.isShowControlFriend = true;
        Main.cmd.character.PlayerDetailInfo(playerId);
    }

    private void _setRankInfo(int rank)
    {
        labRankIndex.text = rank.ToString();
        labRankIndex.MakePixelPerfect();
        // Ranks 1 to 3 get a medal and a matching frame sprite on this object's own UISprite,
        // which must be present. A rank of 0 or below also enters this branch but matches none of
        // the cases, so both sprite names keep their old values.
        if (rank <= 3)		        //第1,2,3名显示对应图标
        {
            UISprite sideframe = gameObject.GetComponent<UISprite>();

            spriteRank.enabled = true;
            if (rank == 1)
            {
                spriteRank.spriteName = "no1";
                sideframe.spriteName = "diyimingtiao";
            }
            else if (rank == 2)
            {
                spriteRank.spriteName = "no2";
                sideframe.spriteName = "diermingtiao";
            }
            else if (rank == 3)
            {
                spriteRank.spriteName = "no3";
                sideframe.spriteName = "disanmingtiao";
            }
            spriteRank.MakePixelPerfect();
            labRankIndex.text = rank.ToString();
        }
        else                        //其他的显示文字
        {
            // Ranks above 3 hide the medal and show "N.", and the background alternates by parity:
            // rank 4 gets "hei" and rank 5 gets "bai". Neither branch resets what the other sets,
            // so a reused row keeps its earlier sideframe or sprBG.
            spriteRank.enabled = false;
            labRankIndex.text = rank.ToString() + ".";

            if (rank % 2 == 0)
            {
                sprBG.spriteName = "hei";
            }
            else
            {
                sprBG.spriteName = "bai";
            }
        }
    }

    /// <summary>
    /// 设置正方形的排名边框
    /// </summary>
    /// <param name="sprName"></param>
    public void SetIconFrame(string sprName)
    {
        SprIconFrame.spriteName = sprName;
        SprIconFrame.MakePixelPerfect();
        // The size is forced after MakePixelPerfect, so every frame sprite is shown as a 73 by 73
        // square whatever its native size.
        SprIconFrame.width = 73;
        SprIconFrame.height = 73;
    }
}
