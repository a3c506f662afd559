/*
 * Plays a skill's queued effects and the timed sounds tied to effects. data holds the queued
 * effect entries and casting plays them. PlaySkillStartEffect casts only the first type-1 entry
 * and keeps the queue, while PlaySkillBuffEffect casts every entry and then clears it, so the
 * start effect must be played first. Sounds fire only when Run is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVESkillBuffEffect
{
    public PVESkillBuffEffectData data;
    public PVESkillBuffEffectCasting casting;
    private List<SoundCasting> soundList = new List<SoundCasting>();

    public PVESkillBuffEffect()
    {
        Init();
    }

    private void Init()
    {
        casting = new PVESkillBuffEffectCasting();
        data = new PVESkillBuffEffectData();
    }

    /// <summary>
    /// After this call data and casting are null, so the Play methods must not be called again.
    /// </summary>
    public void Destroy()
    {
        data.Destroy();
        data = null;

        casting.Destroy();
        casting = null;
    }

    public void Run(float _time)
    {
        RunEffectSound(_time);
    }

    public void InitEffect()
    {
        
    }

    public void PlaySkillStartEffect()
    {
        List<DefEffect.SkillBuffEffectData> tmpList = data.GetDataList();

        if (tmpList != null)
        {
            for (int i = 0; i < tmpList.Count; i++)
            {
                if (tmpList[i].type == 1)
                {
                    casting.SkillStartCasting(tmpList[i]);
                    return;
                }
            }
        }
    }

    public void PlaySkillBuffEffect()
    {
        List<DefEffect.SkillBuffEffectData> tmpList = data.GetDataList();

        if (tmpList != null)
        {
            for (int i = 0; i < tmpList.Count; i++)
            {
                casting.Casting(tmpList[i]);
            }
        }
        data.Clear();
    }

    public void PlayEffectSound(int _ID, int _type)
    {
        DefEffect.EffectData tmpData = Main.config.effect.GetEffectData(_ID, _type);

        // An ID of 0 is taken to mean that no effect data was found.
        if (tmpData.ID != 0)
        {
            SoundCasting casting = new SoundCasting();
            // The sound entries are copied, so the list that RunEffectSound shrinks is a separate
            // list and not the one held in the config data.
            casting.soundList = new List<DefEffect.EffectSoundData>();
            casting.startTime = Time.time;
            for (int i = 0; i < tmpData.soundList.Count; i++)
            {
                DefEffect.EffectSoundData newData = new DefEffect.EffectSoundData();
                newData.soundName = tmpData.soundList[i].soundName;
                newData.time = tmpData.soundList[i].time;
                casting.soundList.Add(newData);
            }
            soundList.Add(casting);
        }
    }

    /// <summary>
    /// Plays each sound once its delay since startTime has passed, then removes it; a casting is
    /// dropped on the first call after its list becomes empty. _time must be on the Time.time scale
    /// used for startTime.
    /// </summary>
    private void RunEffectSound(float _time)
    {
        if (soundList != null && soundList.Count > 0)
        {
            for (int i = soundList.Count - 1; i >= 0; i--)
            {
                if (soundList[i].soundList == null || soundList[i].soundList.Count <= 0)
                {
                    soundList.RemoveAt(i);
                    continue;
                }

                for (int j = soundList[i].soundList.Count - 1; j >= 0; j--)
                {
                    if (_time - soundList[i].startTime >= soundList[i].soundList[j].time)
                    {
                        Main.sound.PlayAudio(soundList[i].soundList[j].soundName);
                        soundList[i].soundList.RemoveAt(j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// soundList is a reference, so RemoveAt on it through a copy of this struct still changes the
    /// shared list.
    /// </summary>
    private struct SoundCasting
    {
        public List<DefEffect.EffectSoundData> soundList;
        public float startTime;
    }
}
