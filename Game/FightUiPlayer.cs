using UnityEngine;
using VALBEZA;

/// <summary>
/// One side's panel in the PvP fight: its energy bar and its skill bar, refreshed from that
/// side's fight data.
/// </summary>
public class FightUiPlayer : MonoBehaviour
{
    public FightUiSkillBar skillBar;
    public FightUiEnergyBar energyBar;

    private DefFight.Controller player = DefFight.Controller.NULL;

    public void SetPlayer(DefFight.Controller _player)
    {
        player = _player;
        DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData(player);
        if (skillBar != null)
        {
            skillBar.ClearCd();
            skillBar.UpdateInfo(player, data);
        }
        if (energyBar != null)
        {
            energyBar.UpdateInfo(data);
        }
    }

    /// <summary>
    /// _controller is the side whose turn runs; the cast effects show only on that side.
    /// </summary>
    public void UpdateInfo(DefFight.Controller _controller)
    {
        DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData(player);
        if (energyBar != null)
        {
            energyBar.UpdateInfo(data);
        }
        if (skillBar != null)
        {
            skillBar.UpdateInfo(player, data);
            if (_controller != player)
            {
                skillBar.HideEffect();
            }
        }
    }

    /// <summary>
    /// One turn passed: every cooldown counts down by one.
    /// </summary>
    public void UpdateCd()
    {
        if (skillBar != null)
        {
            skillBar.UpdateCd();
        }
    }

    /// <summary>
    /// Cooldowns as the server counts them.
    /// </summary>
    public void UpdateCd(CD[] _cdArray)
    {
        if (skillBar != null)
        {
            skillBar.UpdateCd(_cdArray);
        }
    }

    public void StartCd(int _skillID)
    {
        if (skillBar != null)
        {
            skillBar.StartCd(_skillID);
        }
    }

    public void HideEffect()
    {
        if (skillBar != null)
        {
            skillBar.HideEffect();
        }
    }
}
