/*
 * Spawns and tracks the visual effects of the gem battle: a burst where a gem is deleted, an
 * energy particle that flies from a deleted gem to the player's bar, and a banner for long delete
 * chains. The prefab lists are loaded once in Init, and each effect is chosen by matching the
 * prefab component's type to the gem type. Effects are parented under the scene's "EffectLayer"
 * object and put on layer 9 with z flattened to 0. They stay in effList until they set isDel, and
 * then Run destroys them. Chain banners are not added to effList, so Run never removes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEEffect
{
    private FightEffectObj effectObj;
    private GameObject effectLayer;
    private GameObject[] deleteEffResArray;
    private GameObject[] flyEffResArray;
    /// <summary>
    /// Holds only effects that carry the required component; Run removes them as they finish.
    /// </summary>
    private List<EffectBase> effList = new List<EffectBase>();

    public PVEEffect()
    {
        Init();
    }

    private void Init()
    {
        // If no object has this name, effectLayer stays null and the Add methods do nothing.
        effectLayer = GameObject.Find("EffectLayer");

        deleteEffResArray = Main.netResource.GetPrefabList("DeleteNew").ToArray();
        flyEffResArray = Main.netResource.GetPrefabList("Fly").ToArray();
    }

    public void Destroy()
    {
    }

    public void Run(float _time)
    {
        // Walking backwards lets RemoveAt drop an entry without skipping the next one.
        for (int i = effList.Count - 1; i >= 0; i--)
        {
            if (effList[i].isDel)
            {
                if (effList[i].gameObject != null)
                {
                    Object.Destroy(effList[i].gameObject);
                }
                effList.RemoveAt(i);
            }
        }
    }

    public void AddGemDeleteEffect(int _gemType, Vector3 _pos)
    {
        if (effectLayer != null)
        {
            GameObject tmpObj = CreateDeleteEffect(_gemType);

            if (tmpObj != null)
            {
                FightEffectGemDelete effObj = tmpObj.GetComponent<FightEffectGemDelete>();

                if (effObj != null)
                {
                    // z is zeroed on the object and on every child so the whole effect lies on one
                    // plane.
                    _pos.z = 0.0f;
                    tmpObj.transform.parent = effectLayer.transform;
                    tmpObj.transform.localPosition = _pos;
                    tmpObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    tmpObj.layer = 9;

                    Transform[] childList = tmpObj.transform.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < childList.Length; i++)
                    {
                        childList[i].gameObject.layer = 9;
                        Vector3 vec = childList[i].localPosition;
                        vec.z = 0.0f;
                        childList[i].localPosition = vec;
                    }

                    effList.Add(effObj);
                }
            }
        }
    }

    /// <summary>
    /// Returns a new instance of the first delete prefab whose type equals the gem type, or null
    /// when no prefab matches.
    /// </summary>
    private GameObject CreateDeleteEffect(int _gemType)
    {
        if (deleteEffResArray != null && deleteEffResArray.Length > 0)
        {
            GameObject obj = null;
            for (int i = 0; i < deleteEffResArray.Length; i++)
            {
                FightEffectGemDelete tmpEff = deleteEffResArray[i].GetComponent<FightEffectGemDelete>();
                if (tmpEff != null)
                {
                    if (tmpEff.type == _gemType)
                    {
                        obj = deleteEffResArray[i];
                        break;
                    }
                }
            }

            if (obj != null)
            {
                return Main.monoTool.InstantiateObj(obj);
            }
        }

        return null;
    }

    /// <summary>
    /// Only the player side gets this effect; for any other controller the method returns at once.
    /// </summary>
    public void AddGemEnergyFlyEffect(int _gemType, PVEDef.Controller _player, Vector3 _startPos)
    {
        if (effectLayer == null)
        {
            return;
        }

        if (_player != PVEDef.Controller.PLAYER)
        {
            return;
        }

        Vector3 endPos = GetEnergyAddPos(_gemType, _player);
        endPos.z = 0.0f;

        GameObject effObj = CreateEnergyFlyEffect(_gemType);
        if (effObj != null)
        {
            // The object stays inactive while it is parented and placed, and is enabled only once
            // it sits at its start position.
            effObj.SetActive(false);

            FightEffectEnergyFly effMoveObj = effObj.GetComponent<FightEffectEnergyFly>();

            if (effMoveObj != null)
            {
                effObj.transform.parent = effectLayer.transform;

                // _startPos is in the UI camera's world space, so it goes to screen space and back
                // out through the main camera to match endPos.
                _startPos = Camera.main.ScreenToWorldPoint(UICamera.mainCamera.WorldToScreenPoint(_startPos));
                _startPos.z = 0.0f;
                effObj.transform.position = _startPos;

                effObj.layer = 9;
                effObj.SetActive(true);

                Transform[] childList = effObj.transform.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childList.Length; i++)
                {
                    childList[i].gameObject.layer = 9;
                    Vector3 vec = childList[i].localPosition;
                    vec.z = 0.0f;
                    childList[i].localPosition = vec;
                }

                // Types 4 and 5 curve through a point 50 units below the start and take 0.5; all
                // other types move straight and take 2.0.
                if (_gemType == 4 || _gemType == 5)
                {
                    Vector3 middlePos = new Vector3(_startPos.x, _startPos.y - 50.0f, 0.0f);
                    effMoveObj.MoveMiddleStart(middlePos, endPos, 0.5f);
                }
                else
                {
                    effMoveObj.StartMove(_startPos, endPos, 2.0f);
                }

                effList.Add(effMoveObj);
            }
        }
    }

    /// <summary>
    /// Maps a gem type to the screen spot of its UI target, then to main-camera world space. For
    /// the player, types 0 to 3 go to energy bars 0 to 3, type 9 goes to bar 4, and type 4 goes to
    /// the NPC hp sprite. A type with no branch, such as 5, leaves pos at zero, so the target is
    /// the screen origin turned into world space.
    /// </summary>
    private Vector3 GetEnergyAddPos(int _gemType, PVEDef.Controller _player)
    {
        Vector3 pos = new Vector3();

        if (_player == PVEDef.Controller.NPC)
        {
            if (_gemType == 0)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.redLabel.transform.position);
            }
            else if (_gemType == 1)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.blueLabel.transform.position);
            }
            else if (_gemType == 2)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.yellowLabel.transform.position);
            }
            else if (_gemType == 3)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.greenLabel.transform.position);
            }
            else if (_gemType == 9)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.purpleLabel.transform.position);
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            if (_gemType == 0)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.energyBarAniDic[0].transform.position);
            }
            else if (_gemType == 1)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.energyBarAniDic[1].transform.position);
            }
            else if (_gemType == 2)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.energyBarAniDic[2].transform.position);
            }
            else if (_gemType == 3)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.energyBarAniDic[3].transform.position);
            }
            else if (_gemType == 4)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.head.npcHpSpr.transform.position);
            }
            else if (_gemType == 9)
            {
                pos = UICamera.mainCamera.WorldToScreenPoint(Main.scene.fightPVE.res.playerMagic.energyBarAniDic[4].transform.position);
            }
        }

        pos.z = 0.0f;
        return Camera.main.ScreenToWorldPoint(pos);
    }

    /// <summary>
    /// Same lookup as CreateDeleteEffect, but over the fly prefabs and the FightEffectEnergyFly
    /// type.
    /// </summary>
    private GameObject CreateEnergyFlyEffect(int _gemType)
    {
        if (flyEffResArray != null && flyEffResArray.Length > 0)
        {
            GameObject obj = null;
            for (int i = 0; i < flyEffResArray.Length; i++)
            {
                FightEffectEnergyFly tmpFlyEff = flyEffResArray[i].GetComponent<FightEffectEnergyFly>();
                if (tmpFlyEff != null)
                {
                    if (tmpFlyEff.type == _gemType)
                    {
                        obj = flyEffResArray[i];
                        break;
                    }
                }
            }

            if (obj != null)
            {
                return Main.monoTool.InstantiateObj(obj);
            }
        }

        return null;
    }

    /// <summary>
    /// Only chain counts 5, 6 and 7 have a prefab, so any other count shows nothing. The banner is
    /// centred on the effect layer.
    /// </summary>
    public void CreateSerialDelEffect(int _serialDelCount)
    {
        GameObject resObj = null;

        if (_serialDelCount == 5)
        {
            resObj = Main.netResource.GetPrefab("fight_fifthDelete_effect");
        }
        else if (_serialDelCount == 6)
        {
            resObj = Main.netResource.GetPrefab("fight_sixthDelete_effect");
        }
        else if (_serialDelCount == 7)
        {
            resObj = Main.netResource.GetPrefab("fight_seventhDelete_effect");
        }

        if (resObj != null && effectLayer != null)
        {
            GameObject effObj = Main.monoTool.InstantiateObj(resObj);
            effObj.transform.parent = effectLayer.transform;
            effObj.transform.localPosition = new Vector3();
            effObj.transform.localScale = new Vector3(1, 1, 1);
            effObj.layer = 9;
        }
    }

}
