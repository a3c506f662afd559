/*
 * Builds the fight's gem board as Unity objects and works out which gem types should drop next.
 * The constructor loads gem, state-icon and selection-effect prefabs once. Each single-gem creator
 * finds a prefab by gem type, places the copy on the gem layer by column, and copies its casting
 * data onto it. The board fillers walk an 8x8 grid, register each gem with the fight's gem
 * manager, and then tell the PVP or normal controller that the list is finished. The class also
 * keeps a first-in-first-out queue of creation IDs and at most one selection-effect instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightCreate
{
	/// <summary>
	/// Gem size plus spacing is 60 + 7 = 67, which matches the hard-coded 67 used as the column
	/// step in every creator.
	/// </summary>
	private const float GEM_SCALE = 60f;	//宝石的缩放大小为60
	private const float GEM_SPACE = 7f;		//宝石之间的间距为7
	
	#region private parameter
	private float startX = 0;
	private float startY = 0;			//x,y轴初始位置
	/// <summary>
	/// Spawn height for new gems, set by Init to one 67 step above startY.
	/// </summary>
	private float newY = 0;				//新的y轴位置
	
	
	
	private int col = 0;				//列数
	private int row = 0;				//行数
	private GameObject[] gemResArray;	//宝石资源
	private GameObject[] gemStateResArray;//宝石状态图片资源
	private GameObject gemLayer;
	private GameObject gemMySelectEffectPrefab;
	private GameObject gemEnemySelectEffectPrefab;
	/// <summary>
	/// The one live selection effect. AddGemSelectEffect destroys the old one before it makes a new
	/// one.
	/// </summary>
	private GameObject gamSelectEffect;
	/// <summary>
	/// Creation IDs are handed out in the order they were added, through GetCreateID.
	/// </summary>
	private List<int> createIDList = new List<int>();
	#endregion
	
	#region public
	/// <summary>
	/// Init runs here, so Main.netResource must be able to supply the prefabs before this object is
	/// built.
	/// </summary>
	public FightCreate(GameObject _gemLayer)
	{
		gemLayer = _gemLayer;
		Init();
	}
	
	/// <summary>
	/// 加载宝石预制体
	/// </summary>
	private void Init()
	{
		col = 8;	//default 8
		row = 8;	//default 8
		startX = -235f;
		startY = 274f;
		// 274 + 60 + 7 = 341.
		newY = startY + GEM_SCALE + GEM_SPACE;
		
		// 加载资源		
		gemResArray = Main.netResource.GetPrefabList("GemPrefab").ToArray();
		gemStateResArray = Main.netResource.GetPrefabList("StatePrefab").ToArray();
		gemMySelectEffectPrefab = Main.netResource.GetPrefab("fight_selcetMy_effect1");
		gemEnemySelectEffectPrefab = Main.netResource.GetPrefab ("fight_selectEnemy_effect1");
	}
	
	/// <summary>
	/// 宝石销毁
	/// </summary>
	public void Destroy()
	{
		// Only the two prefab arrays are dropped. After this, InstantiateItem returns null, so
		// every creator fails softly and GetGemResCount returns 0. The select-effect prefabs and
		// any live effect are left alone.
		gemResArray = null;
		gemStateResArray = null;
	}
	
	/// <summary>
	/// 运行方法
	/// </summary>
	public void Run(float _time)
	{
	}
	
	public int GetGemResCount()
	{
		if(gemResArray != null){
			return gemResArray.Length;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns one entry per column, each set to newY (341 by default), as the first spawn height
	/// for that column.
	/// </summary>
	public List<float> GetNewYList()
	{
		List<float> newYList = new List<float>();
		for(int i = 0; i < col; i++){
			newYList.Add(newY);
		}
		return newYList;
	}
	
	/// <summary>
	/// A null gem is ignored.
	/// </summary>
	public void SetGemMoveTarget(FightGemObj _gem)
	{
		if(_gem != null){
			_gem.SetMoveTarget(startY, GEM_SCALE, GEM_SPACE);
		}
	}
	#endregion
	
	#region Gem Create
	
	/// <summary>
	/// 在目标位置创建宝石(连带属性值一起创建)
	/// </summary>
	/// <param name="_gemType">宝石类型</param>
	/// <param name="_col">连接点：列</param>
	/// <param name="_row">连接点：行</param>
	/// <param name="_newY">下落前的y值</param>
	public FightGemObj CreateNewGem(int _gemType, int _col, int _row, float _newY, int _ID, int _delValue)
	{
		// Fails with null if no prefab has this type, the layer is missing or the prefab lacks
		// FightGemObj. It differs from the next overload in two ways: delValue comes from the
		// caller and not from casting data, and local scale is not reset. The gem is not
		// registered with the gem manager, so callers must do that.
		GameObject camsterGemPrefab = InstantiateItem(_gemType);	
		if(camsterGemPrefab != null && gemLayer != null){
			FightGemObj camsterGem = camsterGemPrefab.GetComponent<FightGemObj>();
			if(camsterGem != null){
				camsterGem.ID = _ID;
				camsterGemPrefab.transform.parent = gemLayer.transform;
				// x = startX + 67 * col. For example, column 3 gives -235 + 201 = -34. y is the
				// pre-fall height, and z is fixed at 1.
				camsterGemPrefab.transform.localPosition = new Vector3(startX + 67 * _col, _newY, 1);
				camsterGem.col = _col;
				camsterGem.row = _row;
				
				// camsterGem.type comes from the matched prefab, so it equals _gemType.
				DefGem.GemCastingData castingData = Main.scene.fight.data.GetGemCastingData(camsterGem.type, camsterGem.ID);
				camsterGem.state = castingData.state;
				if(castingData.state > 0){
					// State is a 1-based index into the state-icon prefabs. State 2 uses
					// gemStateResArray[1], so state must not exceed that array's length.
					GameObject obj = Main.monoTool.InstantiateObj(gemStateResArray[castingData.state - 1]);
					obj.transform.parent = camsterGem.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					camsterGem.stateIcon = obj;
				}	
				camsterGem.reset = castingData.reset;
				camsterGem.isSpread = castingData.isSpread;
				
				camsterGem.delType = castingData.delType;
				camsterGem.delValue = _delValue;
				camsterGem.downType = castingData.downType;
				camsterGem.roundDelTypeList = castingData.roundDelTypeList;
				// Gives the gem the board's top y and the slot sizes for its move target.
				camsterGem.SetMoveTarget(startY, GEM_SCALE, GEM_SPACE);
				return camsterGem;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 在目标位置创建宝石
	/// </summary>
	/// <param name="_gemType">宝石类型</param>
	/// <param name="_col">连接点：列</param>
	/// <param name="_row">连接点：行</param>
	/// <param name="_newY">下落前的y值</param>
	public FightGemObj CreateNewGem(int _gemType, int _col, int _row, float _newY, int _ID)
	{
		GameObject camsterGemPrefab = InstantiateItem(_gemType);
		if(camsterGemPrefab != null && gemLayer != null){
			FightGemObj camsterGem = camsterGemPrefab.GetComponent<FightGemObj>();
			if(camsterGem != null){
				camsterGem.ID = _ID;
				camsterGemPrefab.transform.parent = gemLayer.transform;
				camsterGemPrefab.transform.localScale = Vector3.one;
				camsterGemPrefab.transform.localPosition = new Vector3(startX + 67 * _col, _newY, 1);
				camsterGem.col = _col;
				camsterGem.row = _row;
				
				DefGem.GemCastingData castingData = Main.scene.fight.data.GetGemCastingData(camsterGem.type, camsterGem.ID);
				camsterGem.state = castingData.state;
				if(castingData.state > 0){
					GameObject obj = Main.monoTool.InstantiateObj(gemStateResArray[castingData.state - 1]);
					obj.transform.parent = camsterGem.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					camsterGem.stateIcon = obj;
				}	
				camsterGem.reset = castingData.reset;
				camsterGem.isSpread = castingData.isSpread;
				
				camsterGem.delType = castingData.delType;
				camsterGem.delValue = castingData.delValue;
				camsterGem.downType = castingData.downType;
				camsterGem.roundDelTypeList = castingData.roundDelTypeList;
				camsterGem.SetMoveTarget(startY, GEM_SCALE, GEM_SPACE);
				return camsterGem;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Places a gem in row 8, one past the 0–7 rows that the fillers use. It registers the gem
	/// itself through AddNewGem and returns the height for the next gem in the same column. For
	/// example, 341 gives 408. On failure it returns _newY unchanged, so the next gem reuses that
	/// slot. No move target is set here.
	/// </summary>
	public float CreateNewGem(int _gemType, int _col, float _newY, int _ID)
	{
		if(Main.scene.fight != null){
			GameObject camsterGemPrefab = InstantiateItem(_gemType);
			if(camsterGemPrefab != null && gemLayer != null){
				FightGemObj camsterGem = camsterGemPrefab.GetComponent<FightGemObj>();
				if(camsterGem != null){
					camsterGem.ID = _ID;
					camsterGemPrefab.transform.parent = gemLayer.transform;
					camsterGemPrefab.transform.localPosition = new Vector3(startX + 67 * _col, _newY, 1);
					camsterGem.col = _col;
					camsterGem.row = 8;
					
					DefGem.GemCastingData castingData = Main.scene.fight.data.GetGemCastingData(camsterGem.type, camsterGem.ID);
					camsterGem.reset = castingData.reset;
					camsterGem.isSpread = castingData.isSpread;
					camsterGem.state = castingData.state;
					if(castingData.state > 0){
						GameObject obj = Main.monoTool.InstantiateObj(gemStateResArray[castingData.state - 1]);
						obj.transform.parent = camsterGem.transform;
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localScale = Vector3.one;
						camsterGem.stateIcon = obj;
					}
					camsterGem.delType = castingData.delType;
					camsterGem.delValue = castingData.delValue;
					camsterGem.downType = castingData.downType;
					camsterGem.roundDelTypeList = castingData.roundDelTypeList;
					Main.scene.fight.gem.AddNewGem(camsterGem);
					return _newY + GEM_SCALE + GEM_SPACE;
				}
			}
		}
		return _newY;
	}
	
	/// <summary>
	/// The state comes from the caller. No casting data is read and no state icon is attached.
	/// </summary>
	public float CreateNewGemPVP(int _gemType, int _col, int _row, float _newY, int _ID, int _state)
	{
		if(Main.scene.fight != null){
			GameObject camsterGemPrefab = InstantiateItem(_gemType);
			if(camsterGemPrefab != null && gemLayer != null){
				FightGemObj camsterGem = camsterGemPrefab.GetComponent<FightGemObj>();
				if(camsterGem != null){
					camsterGem.ID = _ID;
					camsterGemPrefab.transform.parent = gemLayer.transform;
					camsterGemPrefab.transform.localScale = Vector3.one;
					camsterGemPrefab.transform.localPosition = new Vector3(startX + 67 * _col, _newY, 1);
					camsterGem.col = _col;
					camsterGem.row = _row;
					camsterGem.state = _state;
					Main.scene.fight.gem.AddNewGem(camsterGem);
					return _newY + GEM_SCALE + GEM_SPACE;
				}
			}
		}
		return _newY;
	}
	
	/// <summary>
	/// 根据宝石类型列表创建全新宝石列表
	/// </summary>
	/// <param name="_gemTypeList">宝石类型列表</param>
	public void CreateNewList(List<DefGem.GemStartData> _gemTypeList)
	{
		// Entries are read row by row at index = i * col + j, so the list needs at least 64
		// entries.
		if(_gemTypeList != null && _gemTypeList.Count > 0 && gemLayer != null){
			float createX = startX;
			// Row i starts at 341 + 67 * i. Row 0 is at 341 and row 7 is at 810.
			float createY = newY;
			int index = 0;
			for(int i = 0; i < row; i++){			
				for(int j = 0; j < col; j++){
					FightGemObj camsterGem = CreateNewGem(_gemTypeList[index].type, j, i, createY, _gemTypeList[index].id);
					if(camsterGem != null){
						// For ID -1, the start data's state overwrites the state from casting
						// data. The icon added during creation is not changed.
						if(camsterGem.ID == -1){
							camsterGem.state = _gemTypeList[index].state;
						}
						if(Main.scene.fight != null){
							Main.scene.fight.gem.AddGem(camsterGem);
						}					
						createX += 67;
					}
					// The index advances even when creation fails, so later gems still match their
					// own list entries.
					index++;
				}
				createY += 67;
			}
		}
		
		// This notification is sent even when the list was null or empty and no gem was made.
		if(Main.scene.fight != null){
			if(Main.scene.fight.IsPVP()){
				Main.scene.fight.pvpController.CreateGemListFinish();
			}
			else{
				Main.scene.fight.controller.CreateGemListFinish();
			}
		}
	}
	
	/// <summary>
	/// 根据宝石类型列表创建全新宝石列表(连属性)
	/// </summary>
	/// <param name="_gemCastingDataList">宝石子数据列表</param>
	public void CreateNewList(List<FightGemObj> _gemCastingDataList)
	{
		// Unlike the other fillers, this one does not check for a null or short list or a missing
		// layer before indexing.
		float createX = startX;
		float createY = newY;
		int index = 0;
		for(int i = 0; i < row; i++){			
			for(int j = 0; j < col; j++){
				FightGemObj camsterGem = CreateNewGem(_gemCastingDataList[index].type, j, i, 
					createY, _gemCastingDataList[index].ID);
				if(camsterGem != null){
					if(camsterGem.state != 0){
						camsterGem.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					if(Main.scene.fight != null){
						Main.scene.fight.gem.AddGem(camsterGem);
					}
					createX += 67;
				}
				index++;
			}
			createY += 67;
		}
		if(Main.scene.fight != null){
			if(Main.scene.fight.IsPVP()){
				Main.scene.fight.pvpController.CreateGemListFinish();
			}
			else{
				Main.scene.fight.controller.CreateGemListFinish();
			}
		}
	}
	
	/// <summary>
	/// 根据宝石类型列表创建全新宝石列表
	/// </summary>
	/// <param name="_gemCastingDataList">宝石子数据列表</param>
	public void CreateNewList(List<DefGem.GemCastingData> _gemCastingDataList)
	{
		// Same grid walk as the start-data filler, but it takes type and ID from casting data.
		if(_gemCastingDataList != null && _gemCastingDataList.Count > 0 && gemLayer != null){
			float createX = startX;
			float createY = newY;
			int index = 0;
			for(int i = 0; i < row; i++){			
				for(int j = 0; j < col; j++){
					FightGemObj camsterGem = CreateNewGem(_gemCastingDataList[index].type, j, i, 
						createY, _gemCastingDataList[index].ID);
					if(camsterGem != null){
						if(camsterGem.state != 0){
							camsterGem.transform.localScale = new Vector3(1f, 1f, 1f);
						}
						if(Main.scene.fight != null){
							Main.scene.fight.gem.AddGem(camsterGem);
						}
						createX += 67;
					}
					index++;
				}
				createY += 67;
			}
		}
		
		if(Main.scene.fight != null){
			if(Main.scene.fight.IsPVP()){
				Main.scene.fight.pvpController.CreateGemListFinish();
			}
			else{
				Main.scene.fight.controller.CreateGemListFinish();
			}
		}
	}
	
	/// <summary>
	/// 根据宝石团概率和场上宝石数量计算宝石出现概率
	/// </summary>
	public List<float> CalculationCreatePercent(int _col, int _row)
	{
		// The result is one weight per entry of the group's gemList, in the same order, and
		// negative weights become 0. Worked example: dropSum 64, drop 8, one gem of that type on
		// board (count 2), param1 1, param2 0 and no neighbours give 8 / 2 - (2 / 8 - 1) = 4.75.
		List<float> result = new List<float>();
		DefGem.GemGroupData data = Main.scene.fight.data.GetGemGroupData();
		for(int i = 0; i < data.gemList.Count; i++){
			DefGem.GemCastingData gemData = Main.config.gem.GetGemCastingData(data.gemList[i]);
			float count = Main.scene.fight.gem.GetGemCount(gemData.type);
			count += 1f;
			// Uses a fixed 8x8 board size, not the col and row fields.
			float dropSum = 8f * 8f;
			float drop = data.dropList[i];
			List<int> gemLeftRightDownList = Main.scene.fight.gem.GetGemCountLeftRightDown(_col, _row, gemData.type);
			// Each matching gem found left, right or below lowers the weight by param3. The result
			// is floored at 0 on the next line.
			float levelAdjust = 1f - (gemLeftRightDownList[0] 
									+ gemLeftRightDownList[1] 
									+ gemLeftRightDownList[2]
									+ gemLeftRightDownList[3]) * data.param3;
			levelAdjust = levelAdjust <= 0f ? 0f : levelAdjust;
			
			float per = (dropSum / data.dropSum * drop / (count * data.param1) 
							- ((count + data.param2) / (dropSum / data.dropSum * drop) - 1f)) * levelAdjust;
			if(per < 0){
				per = 0f;
			}
			result.Add(per);
		}
		return result;
	}
	
	/// <summary>
	/// Types in _typeList get weight 0, and their summed dropPercent is split evenly among the
	/// other types. Example: with weights 0.2, 0.3 and 0.5, excluding the first type gives 0, 0.4
	/// and 0.6. An empty _typeList gives an empty result, because the inner loops never run.
	/// </summary>
	public List<float> CalculationCreatePercent(List<int> _typeList)
	{
		DefGem.GemGroupData data =Main.scene.fight.data.GetGemGroupData();
		List<float> result = new List<float>();
		float sum = 0f;
		float sumSub = 0f;
		for(var i = 0; i < data.gemList.Count; i++){
			DefGem.GemCastingData gemData = Main.config.gem.GetGemCastingData(data.gemList[i]);
			for(int j = 0; j < _typeList.Count; j++){
				if(gemData.type == _typeList[j]){
					sum += data.dropPercentList[i];
					break;
				}
				// Reached only when the loop got through the whole list with no match, so this
				// counts the types that are not excluded.
				if(j == _typeList.Count - 1){
					sumSub++;
				}
			}
		}
		
		sum /= sumSub;
		for(var i = 0; i < data.gemList.Count; i++){
			DefGem.GemCastingData gemData = Main.config.gem.GetGemCastingData(data.gemList[i]);
			for(int j = 0; j < _typeList.Count; j++){
				if(gemData.type == _typeList[j]){
					result.Add(0f);
					break;
					
				}
				if(j == _typeList.Count - 1){
					result.Add(data.dropPercentList[i] + sum);
				}					
			}
		}
		return result;
	}
	
	#endregion

	#region logic
	/// <summary>
	/// 按照Prefab的名字实例化
	/// </summary>
	/// <param name="_type">宝石类型</param>
	private GameObject InstantiateItem(int _type)
	{
		// Linear scan where the first prefab with a matching type wins. Later prefabs with the
		// same type are never used.
		if(gemResArray != null && gemResArray.Length > 0){
			GameObject instantiatePrefab = null;
			for(int i = 0; i < gemResArray.Length; i++){
				FightGemObj gem = gemResArray[i].GetComponent<FightGemObj>();
				if(gem.type == _type){
					instantiatePrefab = gemResArray[i];
					break;
				}
			}
			if(instantiatePrefab != null){
				return Main.monoTool.InstantiateObj(instantiatePrefab);
			}
			
		}
		return null;
	}
	
    public void AddCreateID(int _ID)
    {
		createIDList.Add(_ID);
    }
    /// <summary>
    /// Removes and returns the oldest queued ID, or -1 when the queue is empty.
    /// </summary>
    public int GetCreateID()
    {
		if(createIDList != null && createIDList.Count > 0){
			int createID = createIDList[0];
			createIDList.RemoveAt(0);
			return createID;
		}
        return -1;
    }
    public void ClearCreateID()
    {
		createIDList.Clear();
    }
    /// <summary>
    /// Only PLAYER or NPC get an effect, and nothing is made if no gem is at that cell. The effect
    /// is placed on the gem layer at the gem's local position, and its depth is set through
    /// ResetDepth with 1.
    /// </summary>
    public void AddGemSelectEffect(int _col, int _row, DefFight.Controller _player)
    {
		DelGemSelectEffect();
		GameObject obj = null;
		if(_player == DefFight.Controller.PLAYER){
			obj = gemMySelectEffectPrefab;
		}
		else if(_player == DefFight.Controller.NPC){
			obj = gemEnemySelectEffectPrefab;
		}
		FightGemObj gem = Main.scene.fight.gem.GetGem(_col, _row);
		if(obj != null && gem != null){
			gamSelectEffect = Main.monoTool.InstantiateObj(obj);
			gamSelectEffect.transform.parent = gemLayer.transform;
			gamSelectEffect.transform.localScale = Vector3.one;
			gamSelectEffect.transform.localPosition = gem.transform.localPosition;			
			Main.monoTool.ResetDepth(gamSelectEffect, 1);
		}
    }
    public void DelGemSelectEffect()
    {
		if(gamSelectEffect != null && 
			gamSelectEffect.gameObject != null){
			GameObject.Destroy(gamSelectEffect.gameObject);
		}
		// Cleared in every case, so a later call never touches an effect that is already
		// destroyed.
		gamSelectEffect = null;
    }
	#endregion
	
}
