/*
 * Spawns and tracks the fight's visual effects: gem-clear bursts, energy effects flying toward an
 * energy bar or HP bar, energy-gain flashes, knife attacks and combo-clear effects. The
 * constructor caches the gem-clear and flying prefab lists from Main.netResource. Each Add method
 * instantiates a prefab, parents it under the effect layer, forces layer 9 and z = 0 on it and its
 * children, and stores its EffectBase in effList. Run must be called every frame to destroy and
 * drop entries flagged isDel, and ClearAll or Destroy tear everything down. Combo-clear effects
 * are spawned but never tracked.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using static DefFight;


/// <summary>
/// 战斗特效
/// </summary>
public class FightEffect {
  

    /// <summary>
    /// 特效供应
    /// </summary>
    private FightEffectObj effectObj;
    /// <summary>
    /// 特效图层
    /// </summary>
    private GameObject effectLayer;
    /// <summary>
    /// 消除特效数组
    /// </summary>
    private GameObject[] deleteEffResArray;
    /// <summary>
    /// 飞行特效数组
    /// </summary>
    private GameObject[] flyEffResArray;
    /// <summary>
    /// 特效列表
    /// </summary>
    private List<EffectBase> effList = new List<EffectBase>();
	
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_effectObj">特效供应</param>
    /// <param name="_effectLayer">特效图层</param>
    public FightEffect(FightEffectObj _effectObj, GameObject _effectLayer)
    {
        // Both references must be stored before Init and before any Add call, since every Add
        // method returns early or skips its work when effectLayer is null.
        effectObj = _effectObj;
        effectLayer = _effectLayer;
        Init();
    }

    /// <summary>
    /// 初始化数组
    /// </summary>
    private void Init()
    {
        // Copies the prefab lists into arrays once; CreateDeleteEffect and CreateEnergyFlyEffect
        // search these snapshots by the type field on each prefab's component.
        deleteEffResArray = Main.netResource.GetPrefabList("DeleteNew").ToArray();
        flyEffResArray = Main.netResource.GetPrefabList("Fly").ToArray();
    }

    /// <summary>
    /// 析构
    /// </summary>
    public void Destroy()
    {
        // Clears tracked instances first; afterwards CreateDeleteEffect returns null because its
        // array is null, so gem-clear effects can no longer be spawned.
        ClearAll();
        deleteEffResArray = null;
    }

    /// <summary>
    /// 每帧跑
    /// </summary>
    public void Run(float _time)
    {
        if (effList != null)
        {
            // Walks backwards so RemoveAt does not shift the entries still to be visited; e.g.
            // removing index 3 of 5 leaves indices 0 to 2 untouched.
            for (int i = effList.Count - 1; i >= 0; i--)
            {
                // Only entries whose EffectBase has set isDel are destroyed and removed; null
                // entries and entries without a gameObject stay in the list.
                if (effList[i] != null && effList[i].gameObject != null && effList[i].isDel == true)
                {
                    GameObject.Destroy(effList[i].gameObject);
                    effList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 清除所有特效
    /// </summary>
    public void ClearAll()
    {
        if (effList != null)
        {
            // Destroys every tracked instance, then empties the list in one step after the loop so
            // indices stay valid while iterating.
            for (int i = 0; i < effList.Count; i++)
            {
                if (effList[i] != null && effList[i].gameObject != null)
                {
                    GameObject.Destroy(effList[i].gameObject);
                }
            }
            effList.Clear();
        }
    }    

    #region 抛出宝石消除的能量特效
    /// <summary>
    /// 添加宝石消除特效
    /// </summary>
    /// <param name="_gemType">宝石类型</param>
    /// <param name="_pos">位置</param>
    public void AddGemDeleteEffect(int _gemType, Vector3 _pos)
    {
        if (effectLayer != null)
        {
            GameObject delEffObj = CreateDeleteEffect(_gemType);
            if (delEffObj != null)
            {
                FightEffectGemDelete fightDelEff = delEffObj.GetComponent<FightEffectGemDelete>();
                if (fightDelEff != null)
                {
                    // Flattens z so the effect sits in the layer's plane; the loop below does the
                    // same for each child's local position.
                    _pos.z = 0;
                    delEffObj.transform.parent = effectLayer.transform;
                    delEffObj.transform.localPosition = _pos;
                    delEffObj.layer = 9;

                    // GetComponentsInChildren includes the root's own Transform, so the root is
                    // visited again; each object gets layer 9 and a local z of 0.
                    Transform[] arrayTrans = delEffObj.transform.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < arrayTrans.Length; i++)
                    {
                        arrayTrans[i].gameObject.layer = 9;
                        Vector3 tempPos = arrayTrans[i].localPosition;
                        tempPos.z = 0; 
                        arrayTrans[i].localPosition = tempPos;
                    }
                    // Tracked so Run can remove it once it flags isDel and ClearAll can destroy
                    // it.
                    effList.Add(fightDelEff);
                }
            }
        }
    }

    /// <summary>
    /// 创建宝石消除特效
    /// </summary>
    /// <param name="_gemType">宝石类型</param>
    private GameObject CreateDeleteEffect(int _gemType)
    {
        // Returns null when the array is missing or empty, or when no prefab's
        // FightEffectGemDelete.type equals _gemType; if several prefabs share a type, the first
        // match wins.
        if (deleteEffResArray != null && deleteEffResArray.Length > 0)
        {
            GameObject delEffRes = null;
            for (int i = 0; i < deleteEffResArray.Length; i++)
            {
                FightEffectGemDelete effDel = deleteEffResArray[i].GetComponent<FightEffectGemDelete>();
                if (effDel != null && effDel.type == _gemType)
                {
                    delEffRes = deleteEffResArray[i];
                    break;
                }
            }
            if (delEffRes != null)
            {
                return Main.monoTool.InstantiateObj(delEffRes);
            }
        }
        return null;
    }
    #endregion

    #region 添加飞行特效
    /// <summary>
    /// 添加飞行特效
    /// </summary>
    public void AddGemEnergyFlyEffect(int _gemType, Controller _player, Vector3 _startPos)
    {
        if (effectLayer == null)
        {
            return;
        }
        // Only the local player's gems produce flying effects; NPC and any other controller value
        // return here.
        if (_player != Controller.PLAYER)
        {
            return;
        }
        // The destination is computed before instantiation; for gem types GetEnergyAddPos does not
        // handle, such as 5, it is the zero vector.
        Vector3 endPos = GetEnergyAddPos(_gemType, _player);

        GameObject flyEffObj = CreateEnergyFlyEffect(_gemType);
        if (flyEffObj != null)
        {
            // Kept inactive while it is configured and placed, then activated once its position is
            // set.
            flyEffObj.SetActive(false);
            FightEffectEnergyFly effFly = flyEffObj.GetComponent<FightEffectEnergyFly>();
            if (effFly != null)
            {
                effFly.player = _player;

                // The start position is given in the UI camera's world space; it is projected to
                // screen coordinates and back into the main camera's world space, then used as a
                // local position under the effect layer.
                _startPos = Camera.main.ScreenToWorldPoint(UICamera.mainCamera.WorldToScreenPoint(_startPos));
                _startPos.z = 0;
				
                flyEffObj.transform.parent = effectLayer.transform;
                flyEffObj.transform.localPosition = _startPos;
                flyEffObj.layer = 9;

                flyEffObj.SetActive(true);
                 
                Transform[] arrayTrans = flyEffObj.transform.GetComponentsInChildren<Transform>();
                for (int i = 0; i < arrayTrans.Length; i++)
                {
                    arrayTrans[i].gameObject.layer = 9;

                    Vector3 tempPos = arrayTrans[i].localPosition;                     
                    tempPos.z = 0; 
                    arrayTrans[i].localPosition = tempPos;
                }

                // Types 4 and 5 first go through a midpoint 50 units below the start, e.g. start
                // (10, 20) gives midpoint (10, -30), and use MoveMiddleStart with 0.5f; all other
                // types move straight with StartMove and 2f.
                if (_gemType == 4 || _gemType == 5) 
                {                 
                    Vector3 midPos = new Vector3(_startPos.x, _startPos.y - 50f, 0);
                  
                    effFly.MoveMiddleStart(midPos, endPos, 0.5f);
                }
                else {                  
                    effFly.StartMove(_startPos, endPos, 2f);
                }                
                effList.Add(effFly);
            }
        }
    }

    /// <summary>
    /// 创建能量飞行特效
    /// </summary>
    /// <param name="_gemType">宝石类型</param>
    private GameObject CreateEnergyFlyEffect(int _gemType)
    {
        // Same lookup as CreateDeleteEffect but matching FightEffectEnergyFly.type; null when
        // nothing matches or the array is empty.
        if (flyEffResArray != null && flyEffResArray.Length > 0)
        {
            GameObject flyEffRes = null;
            for (int i = 0; i < flyEffResArray.Length; i++)
            {
                FightEffectEnergyFly fly = flyEffResArray[i].GetComponent<FightEffectEnergyFly>();

                if (fly != null && fly.type == _gemType)
                {
                    flyEffRes = flyEffResArray[i];
                    break;
                }
            }
            if (flyEffRes != null)
            {
                return Main.monoTool.InstantiateObj(flyEffRes);
            }
        }
        return null;
    }
    #endregion

    #region 添加能量增加的特效
    /// <summary>
    /// 添加能量增加的特效
    /// </summary>
    public void AddAddEnergyEffect(int _gemType, Controller _player)
    {
        if (effectLayer == null)
        {
            return;
        }
        // Unlike the flying effect, both the NPC and the local player get this effect; any other
        // controller value returns.
        if (_player != Controller.NPC && _player != Controller.PLAYER)
        {
            return;
        }

        // The prefab comes from the FightEffectObj supplied to the constructor, not from the net
        // resource lists.
        if (effectObj != null && effectObj.energyAdd != null)
        {
            GameObject eneAdd = Main.monoTool.InstantiateObj(effectObj.energyAdd);
            if (eneAdd != null)
            {
                EffectBase effBase = eneAdd.GetComponent<EffectBase>();
                if (effBase != null)
                {                 

                    // Placed at the same spot the flying effect targets: the matching energy bar
                    // slot or, for player type 4, the HP bar.
                    Vector3 pos = GetEnergyAddPos(_gemType, _player);
                    eneAdd.transform.parent = effectLayer.transform;

                    eneAdd.transform.localPosition = pos;

                    eneAdd.layer = 9;

                    Transform[] arrayTrans = eneAdd.transform.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < arrayTrans.Length; i++)
                    {
                        arrayTrans[i].gameObject.layer = 9;
                        Vector3 tempPos = arrayTrans[i].localPosition;                         
                        tempPos.z = 0; 
                        arrayTrans[i].localPosition = tempPos;
                    }
                    effList.Add(effBase);
                }
            }
        }
    }

    /// <summary>
    /// 根据宝石的类型和玩家的类型得到攻击特效的位置
    /// </summary>
    private Vector3 GetEnergyAddPos(int _gemType, Controller _player)
    {
        Vector3 pos = new Vector3();
        // Each handled gem type asks that controller's energy bar for the slot position of that
        // type; unhandled types, and controllers other than NPC and PLAYER, leave pos as the zero
        // vector.
        if (_player == Controller.NPC)
        {
            if (_gemType == 0)
            {
                pos = Main.scene.fight.ui.playerNpc.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 1)
            {
                pos = Main.scene.fight.ui.playerNpc.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 2)
            {
                pos = Main.scene.fight.ui.playerNpc.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 3)
            {
                pos = Main.scene.fight.ui.playerNpc.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 9)
            {
                pos = Main.scene.fight.ui.playerNpc.energyBar.GetEnergyBarVector(_gemType);
            }
        }
        else if (_player == Controller.PLAYER)
        {
            if (_gemType == 0)
            {
                pos = Main.scene.fight.ui.playerMy.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 1)
            {
                pos = Main.scene.fight.ui.playerMy.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 2)
            {
                pos = Main.scene.fight.ui.playerMy.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 3)
            {
                pos = Main.scene.fight.ui.playerMy.energyBar.GetEnergyBarVector(_gemType);
            }
            else if (_gemType == 4)
            {
                 // Player type 4 targets the first HP bar instead of an energy bar; its UI-camera
                 // position is projected through screen space into the main camera's world space,
                 // as for the flying start position.
                 Vector3 screenPos = Main.scene.fight.ui.head.hpBar1.transform.position;

                 pos =  Camera.main.ScreenToWorldPoint(UICamera.mainCamera.WorldToScreenPoint(screenPos));
            }
            else if (_gemType == 9)
            {
                pos = Main.scene.fight.ui.playerMy.energyBar.GetEnergyBarVector(_gemType);
            }
        }
        // Every returned position has z = 0, matching the flattening done on spawned effects.
        pos.z = 0;
        return pos;
    }

    /// <summary>
    /// 小刀攻击特效
    /// </summary>
    public void AddKnifeAttackEffect(Controller _player)
    {
        if (effectLayer == null)
        {
            return;
        }
        if (_player != Controller.NPC && _player != Controller.PLAYER)
        {
            return;
        }

        if (effectObj != null && effectObj.knifeAttack != null)
        {
            GameObject eneAdd = Main.monoTool.InstantiateObj(effectObj.knifeAttack);
            if (eneAdd != null)
            {
                EffectBase effBase = eneAdd.GetComponent<EffectBase>();
                if (effBase != null)
                {
                    Vector3 pos = GetAttackEffectPos(_player);
                    eneAdd.transform.parent = effectLayer.transform;
                    eneAdd.transform.localPosition = pos;
                    eneAdd.layer = 9;

                    Transform[] arrayTrans = eneAdd.transform.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < arrayTrans.Length; i++)
                    {
                        arrayTrans[i].gameObject.layer = 9;
                        Vector3 tempPos = arrayTrans[i].localPosition;                         
                        tempPos.z = 0; 
                        arrayTrans[i].localPosition = tempPos;
                    }
                    effList.Add(effBase);
                }
            }
        }
    }

    /// <summary>
    /// 根据玩家得到攻击特效的位置
    /// </summary>
    private Vector3 GetAttackEffectPos(Controller _player)
    {
        Vector3 pos = new Vector3();
        if (_player == Controller.NPC)
        {
            // NPC effects appear at positive x and y, the local player's on the mirrored negative
            // side; any other controller gets the origin.
            pos = new Vector3(3.4f, 5.96f, 0f);
        }
        else if (_player == Controller.PLAYER)
        {
            pos = new Vector3(-3.4f, -6.4f, 0f);
        }
        return pos;
    }

    #endregion

    /// <summary>
    /// 添加连续消除特效
    /// </summary>
    public void CreateSerialDelEffect(int _serialDelCount) {
        GameObject createEffect = null;
        // Only streak counts of 5, 6 and 7 have a prefab; any other count spawns nothing.
        if (_serialDelCount == 5) {
            createEffect = Main.netResource.GetPrefab("fight_fifthDelete_effect");
        }
        else if (_serialDelCount == 6) {
            createEffect = Main.netResource.GetPrefab("fight_sixthDelete_effect");
        }
        else if (_serialDelCount == 7) {
            createEffect = Main.netResource.GetPrefab("fight_seventhDelete_effect");
        }
        // The instance is not added to effList, so Run and ClearAll never destroy it.
        if (createEffect != null && effectLayer != null) {
            GameObject eff = Main.monoTool.InstantiateObj(createEffect);
            eff.transform.parent = effectLayer.transform;
            // Centred on the effect layer at unit scale, unlike the other effects, which are
            // positioned from gameplay data.
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localScale = Vector3.one;

            eff.layer = 9;
        }
    }

    /// <summary>
    /// 获取特效图层
    /// </summary>
    public Transform GetEffectLayer() 
    {
        // Throws if the layer passed to the constructor was null, since there is no null check
        // here.
        return effectLayer.transform;
    }
}
