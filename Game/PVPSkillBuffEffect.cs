/*
 * Plays skill and buff visuals and timed sounds for PVP fights. Callers fill the
 * PVPSkillBuffEffectData held in data, then PlaySkillStartEffect or PlaySkillBuffEffect hand its
 * entries to the casting player. PlayEffectSound queues a copy of an effect's sound list stamped
 * with Time.time, and Run, called each frame, plays every sound whose delay has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPSkillBuffEffect
{
    public PVPSkillBuffEffectCasting casting;   //效果播放器
    public PVPSkillBuffEffectData data;     //效果数据
    private List<SoundCasting> soundList = new List<SoundCasting>();           //音效队列

    /// <summary>
    /// Holds sound names with delays in seconds, measured from startTime.
    /// </summary>
    private struct SoundCasting
    {
        public List<DefEffect.EffectSoundData> soundList;     //音效队列
        public float startTime;                 //播放开始时间
    }

    public PVPSkillBuffEffect()
    {
        Init();
    }

    private void Init()
    {
        casting = new PVPSkillBuffEffectCasting();
        data = new PVPSkillBuffEffectData();
    }

    public void Destroy()
    {
        data.Destroy(); data = null;
        casting.Destroy(); casting = null;
    }

    public void Run(float _time)
    {
        RunEffectSound(_time);
    }

    //退出战斗时，需要清理效果
    public void InitEffect()
    {
    }

    //释放技能时，播放Buff
    public void PlaySkillStartEffect()
    {
        List<DefEffect.SkillBuffEffectData> dataList = data.GetDataList();
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                // Only the first entry with stored skill type 1 is started, so its list position,
                // set by the order entries were saved, decides which one plays.
                if (dataList[i].type == 1)
                {
                    casting.SkillStartCasting(dataList[i]);
                    break;
                }
            }
        }
    }

    public void PlaySkillBuffEffect()
    {
        List<DefEffect.SkillBuffEffectData> dataList = data.GetDataList();
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                casting.Casting(dataList[i]);
            }
        }
        // The data list is emptied after casting, so each saved entry plays once.
        data.Clear();
    }

    public void PlayEffectSound(int _ID, int _type)
    {
        DefEffect.EffectData effectData = Main.config.effect.GetEffectData(_ID, _type);
        // An ID of 0 means there is no effect data, and nothing is queued.
        if (effectData.ID != 0)
        {
            SoundCasting sc;
            sc = new SoundCasting();
            sc.soundList = new List<DefEffect.EffectSoundData>();
            sc.startTime = Time.time;
            // Sounds are copied into a new list because RunEffectSound removes them as they play.
            for (int i = 0; i < effectData.soundList.Count; i++)
            {
                DefEffect.EffectSoundData sd;
                sd = new DefEffect.EffectSoundData();
                sd.soundName = effectData.soundList[i].soundName;
                sd.time = effectData.soundList[i].time;
                sc.soundList.Add(sd);
            }
            soundList.Add(sc);
        }
    }

    private void RunEffectSound(float _time)
    {
        if (soundList != null)
        {
            if (soundList.Count > 0)
            {
                // Both loops run backward so RemoveAt does not skip entries; a group emptied
                // during this pass is removed on the next call.
                for (int i = soundList.Count - 1; i >= 0; i--)
                {
                    if (soundList[i].soundList == null || soundList[i].soundList.Count <= 0)
                    {
                        soundList.RemoveAt(i);
                        continue;
                    }
                    for (int j = soundList[i].soundList.Count - 1; j >= 0; j--)
                    {
                        // _time must be on the Time.time clock used for startTime. Example: with
                        // startTime 10.0 and a delay of 0.5, nothing plays at 10.3 and the sound
                        // plays at 10.6.
                        if (_time - soundList[i].startTime >= soundList[i].soundList[j].time)
                        {
                            Main.sound.PlayAudio(soundList[i].soundList[j].soundName);
                            soundList[i].soundList.RemoveAt(j);
                        }
                    }
                }
            }
        }
    }
}
