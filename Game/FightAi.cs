/*
 * Chooses the NPC's next gem swap and skill in a match-three fight on an 8x8 board. StartCheckAi
 * resets the search, counts how many NPC skills cost each colour and picks a skill to cast.
 * CheckAi is then called repeatedly, and each call scans about 1/frame of the gem list. For each
 * idle gem, CheckUp, CheckDown, CheckLeft and CheckRight write a swap with one neighbour into
 * checkDataList, and CheckIsCanDelete scores the runs that result. DelAndResetRow and
 * CheckIsCanDelete call each other, so cascades add to the same score. The best pair is kept in
 * targetGem and swapGem, and CheckAiFinish is signalled once every gem has been counted.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class FightAi{
	
	/// <summary>
	/// Board under simulation; each direction check reloads it from GetGemDateList and then writes
	/// the swapped types and collapsed rows into it.
	/// </summary>
	private List<DefGem.SimpleGemData> checkDataList = null;	
	/// <summary>
	/// Gems found in runs during one CheckIsCanDelete pass; it is cleared at the start of every
	/// pass.
	/// </summary>
	private List<DefGem.SimpleGemData> delDataList = new List<DefGem.SimpleGemData>();
	
	/// <summary>
	/// Best total (currentMax + posScore) over all swaps tried since StartCheckAi; 0 means none has
	/// been scored yet.
	/// </summary>
	private float max = 0.0f;
	/// <summary>
	/// Score of the swap being tried, cascades included; reset at the start of each direction check
	/// and raised only by CheckMax.
	/// </summary>
	private float currentMax;
	private float posScore;
	/// <summary>
	/// Cell pairs already simulated, so a swap reached from either of its gems is tried only once
	/// per search.
	/// </summary>
	private List<CheckSwap> swapList = new List<CheckSwap>();
	
	private int maxGemType = -1;
	/// <summary>
	/// targetGem and swapGem form the chosen pair; a type of -1 means no scoring swap was found.
	/// </summary>
	public DefGem.SimpleGemData targetGem;
	public DefGem.SimpleGemData swapGem;	
	private DefGem.SimpleGemData currentTargetGem;
	private DefGem.SimpleGemData currentSwapGem;
	/// <summary>
	/// Set once per search from the first scoring swap, to whichever of the pair has type tipType.
	/// </summary>
	public DefGem.SimpleGemData tipGem;
	/// <summary>
	/// Type of the first run found in any simulation; -1 until then.
	/// </summary>
	private int tipType;
	
	/// <summary>
	/// Becomes true once any run of 3, 4 or 5 is found.
	/// </summary>
	public bool isHaveSwap = false;
	
	private DefFight.FightPlayerData playerData;
	private DefFight.FightPlayerData npcData;
	
	private AIFactorInfo aiInfo;	
	
	/// <summary>
	/// Number of CheckAi calls the scan is spread over; kept at 1 or more because CheckAi divides
	/// by it.
	/// </summary>
	private int frame = 1;
	
	/// <summary>
	/// Index in the gem list where the next CheckAi slice begins.
	/// </summary>
	private int startIdx = 0;
	private int checkCount = 0;
	/// <summary>
	/// Entries with a type other than -1 visited so far; the scan ends when it equals the list
	/// length.
	/// </summary>
	private int totalCount = 0;
	
	/// <summary>
	/// Number of NPC skills costing each colour; CheckRed and its siblings scale that colour's
	/// weight by it.
	/// </summary>
	private int redSkillCount = 0;
	private int blueSkillCount = 0;
	private int yellowSkillCount = 0;
	private int greenSkillCount = 0;
	private int purpleSkillCount = 0;
	
	private int skillID = 0;
	
	/// <summary>
	/// An ordered pair of cells; IsCheckSwap matches it in both orders.
	/// </summary>
	private struct CheckSwap{
		public int col0;
		public int row0;
		public int col1;
		public int row1;
	}
	
	public FightAi(){
		Init();
	}
	
	private void Init(){
		aiInfo = Main.data.readyFight.GetAI();
	}
	
	public void Destroy(){
		
	}	
	
	/// <summary>
	/// Must run before the CheckAi calls of a search, because it resets every counter and chosen
	/// gem those calls build on.
	/// </summary>
	public void StartCheckAi(int _frame){
		frame = _frame;
		if(frame<=0){
			frame = 1;
		}
		
		// The -1 markers are what CheckIsCanDelete tests to set tipType and tipGem only once.
		targetGem.type = -1;
		swapGem.type = -1;
		tipGem.type = -1;
		tipType = -1;
		isHaveSwap = false;
		
		max = 0.0f;
		posScore = 0.0f;
		maxGemType = -1;
		startIdx = 0;
		checkCount = 0;
		totalCount = 0;
		redSkillCount = 0;
		blueSkillCount = 0;
		yellowSkillCount = 0;
		greenSkillCount = 0;
		purpleSkillCount = 0;
		skillID = 0;
		swapList.Clear();
		
		npcData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
		playerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
		
		// A skill costing several colours counts toward each of them; configs whose skillID is 0
		// are not counted.
		if(npcData.skillIDList!=null)
		{
			for (int i = 0;i < npcData.skillIDList.Count; i++) {
				DefSkill.SkillData data = Main.config.skill.GetSkillData(npcData.skillIDList[i]);
				if(data.skillID!=0)
				{
					if(data.red > 0)
					{
						redSkillCount++;
					}
					if(data.blue > 0)
					{
						blueSkillCount++;
					}
					if(data.yellow > 0)
					{
						yellowSkillCount++;
					}
					if(data.green > 0)
					{
						greenSkillCount++;
					}
					if(data.purple > 0)
					{
						purpleSkillCount++;
					}
				}
			}
		}
		
		
		//check skill
		skillID = CheckSkill();
		if(skillID != 0)
		{
			Debug.Log("AI 选择技能：" + skillID);
		}
	}
	
	/// <summary>
	/// Example with 64 gems and frame 3: num is 21, so calls cover indexes 0-20, 21-41 and 42-62,
	/// and on the fourth call 63+21 exceeds 63, so num becomes 1. Later calls get num 0 and do
	/// nothing.
	/// </summary>
	public void CheckAi(){
		if(Main.scene.fight != null){
			
			npcData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);
			playerData = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
			
			List<DefGem.SimpleGemData> dataList = Main.scene.fight.gem.GetGemDateList();
			int num = dataList.Count / frame;
			
			if((startIdx + num)>(dataList.Count - 1))
			{
				num = dataList.Count - startIdx;
			}
			
			for (int i = startIdx; i < (num + startIdx); i++) {
				// Type -1 entries are neither checked nor counted; gems with a nonzero state are
				// counted but never used as the moving gem.
				if(dataList[i].type!=-1)
				{
				    if (dataList[i].state == 0) {
				    	CheckGem(dataList[i].col,dataList[i].row);
				    }
				    
					totalCount++;
				}
			}
			startIdx += num;
			
			if(totalCount == dataList.Count)
			{
				Main.scene.fight.controller.CheckAiFinish();
			}
		}
	}
	
	/// <summary>
	/// Tries all four neighbours of the cell; each direction is skipped if it is off the board,
	/// already tried or blocked.
	/// </summary>
	private void CheckGem(int _col, int _row){
		CheckUp(_col,_row);
		CheckDown(_col,_row);
		CheckLeft(_col,_row);
		CheckRight(_col,_row);
	}
	
	/// <summary>
	/// Simulates swapping the gem with the one at row+1. Rows run 0-7.
	/// </summary>
	private void CheckUp(int _col, int _row){
		currentMax = 0.0f;
		posScore = 0.0f;
		
		int tempType0 = 0;
		int tempType1 = 0;
		
		if(_row+1 >= 8){
			return;
		}		
		
		// A pair that was already tried from the other gem, for example as CheckDown from row+1,
		// is skipped.
		if(IsCheckSwap(_col,_row,_col,_row+1))
		{
			return ;
		}
		// The pair is recorded before the neighbour's state is checked, so a pair refused because
		// the neighbour is busy is also never retried.
		SetCheckSwap(_col,_row,_col,_row+1);
		
		
		checkDataList = Main.scene.fight.gem.GetGemDateList();
		
		// Finds both cells, remembers them as the current candidates and reads their types; the
		// swap is dropped if the neighbour's state is nonzero.
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				currentTargetGem = checkDataList[i];
				tempType0 = checkDataList[i].type;
			}else if(checkDataList[i].col == _col && checkDataList[i].row == _row + 1){
				if(checkDataList[i].state != 0){
					return;
				}
				currentSwapGem = checkDataList[i];
				tempType1 = checkDataList[i].type;
			}
		}
		
		// Writes the exchanged types back, so run detection sees the board as it would be after
		// the swap.
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType1;
				checkDataList[i] = data;					
			}else if(checkDataList[i].col == _col && checkDataList[i].row == _row + 1){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType0;
				checkDataList[i] = data;
			}
		}
		
		posScore = CheckMove(_col,_row);
		
		// Accumulates currentMax for this swap and, if it beats max, records the pair.
		CheckIsCanDelete();
	}
	
	/// <summary>
	/// Same as CheckUp, but with the gem at row-1; row 0 has no lower neighbour.
	/// </summary>
	private void CheckDown(int _col, int _row){
		currentMax = 0.0f;
		posScore = 0.0f;
		
		int tempType0 = 0;
		int tempType1 = 0;
		
		if(_row-1 < 0){
			return;
		}
		
		if(IsCheckSwap(_col,_row,_col,_row-1))
		{
			return ;
		}
		SetCheckSwap(_col,_row,_col,_row-1);
		
		checkDataList = Main.scene.fight.gem.GetGemDateList();
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				currentTargetGem = checkDataList[i];
				tempType0 = checkDataList[i].type;
			}else if(checkDataList[i].col == _col && checkDataList[i].row == _row - 1){
				if(checkDataList[i].state != 0){
					return;
				}
				currentSwapGem = checkDataList[i];
				tempType1 = checkDataList[i].type;
			}
		}
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType1;
				checkDataList[i] = data;					
			}else if(checkDataList[i].col == _col && checkDataList[i].row == _row - 1){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType0;
				checkDataList[i] = data;
			}
		}
		posScore = CheckMove(_col,_row);
		
		CheckIsCanDelete();
	}
	
	/// <summary>
	/// Same as CheckUp, but with the gem at col-1; column 0 has no left neighbour.
	/// </summary>
	private void CheckLeft(int _col, int _row){
		currentMax = 0.0f;
		posScore = 0.0f;
		
		int tempType0 = 0;
		int tempType1 = 0;
		
		if(_col - 1 < 0){
			return;
		}
		
		if(IsCheckSwap(_col,_row,_col-1,_row))
		{
			return ;
		}
		SetCheckSwap(_col,_row,_col-1,_row);
		
		checkDataList = Main.scene.fight.gem.GetGemDateList();
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				currentTargetGem = checkDataList[i];
				tempType0 = checkDataList[i].type;
			}else if(checkDataList[i].col == _col - 1 && checkDataList[i].row == _row){
				if(checkDataList[i].state != 0){
					return;
				}
				currentSwapGem = checkDataList[i];
				tempType1 = checkDataList[i].type;
			}
		}
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType1;
				checkDataList[i] = data;					
			}else if(checkDataList[i].col == _col - 1 && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType0;
				checkDataList[i] = data;
			}
		}
		posScore = CheckMove(_col,_row);
		
		CheckIsCanDelete();
	}
	
	/// <summary>
	/// Same as CheckUp, but with the gem at col+1; column 7 has no right neighbour.
	/// </summary>
	private void CheckRight(int _col, int _row){
		currentMax = 0.0f;
		posScore = 0.0f;
		
		int tempType0 = 0;
		int tempType1 = 0;
		
		if(_col + 1 >= 8){
			return;
		}
		
		if(IsCheckSwap(_col,_row,_col+1,_row))
		{
			return ;
		}
		SetCheckSwap(_col,_row,_col+1,_row);
		
		checkDataList = Main.scene.fight.gem.GetGemDateList();
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				currentTargetGem = checkDataList[i];
				tempType0 = checkDataList[i].type;
			}else if(checkDataList[i].col == _col + 1 && checkDataList[i].row == _row){
				if(checkDataList[i].state != 0){
					return;
				}
				currentSwapGem = checkDataList[i];
				tempType1 = checkDataList[i].type;
			}
		}
		
		for (int i = 0; i < checkDataList.Count; i++) {
			if(checkDataList[i].col == _col && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType1;
				checkDataList[i] = data;					
			}else if(checkDataList[i].col == _col + 1 && checkDataList[i].row == _row){
				DefGem.SimpleGemData data = checkDataList[i];
				data.type = tempType0;
				checkDataList[i] = data;
			}
		}
		posScore = CheckMove(_col,_row);
		
		CheckIsCanDelete();
	}
	
	/// <summary>
	/// Scans each of the 8 columns, then each of the 8 rows, for runs. A pass that finds runs
	/// collapses them and recurses through DelAndResetRow. The pass that finds none compares the
	/// swap's total score with the best so far.
	/// </summary>
	private void CheckIsCanDelete(){
		delDataList.Clear();
		
		if(Main.scene.fight!=null){
			
			if(checkDataList != null){
				List<DefGem.SimpleGemData> tempDataList = new List<DefGem.SimpleGemData>();
				
				for(int i = 0 ; i < 8 ; i++){
					tempDataList.Clear();
					for(int j = 0 ; j < checkDataList.Count ; j++){
						if(checkDataList[j].col == i){
							tempDataList.Add(checkDataList[j]);
						}
					}
					CheckRowAndCol(tempDataList,false);
				}
				
				for(int i = 0 ; i < 8 ; i++){
					tempDataList.Clear();
					for(int j = 0 ; j < checkDataList.Count ; j++){
						if(checkDataList[j].row == i){
							tempDataList.Add(checkDataList[j]);
						}
					}
					CheckRowAndCol(tempDataList,true);
				}
			}
			
			
			
			// tipType takes the type of the first gem in the first run ever found during this
			// search.
			if(delDataList.Count > 0){
				
				if(tipType == -1){
					tipType = delDataList[0].type;
				}
				
				DelAndResetRow();
			}else {
				// Example: currentMax 3 and max 2 make this swap the best, with max 3. A swap that
				// forms no run leaves currentMax at 0 and is ignored.
				if(currentMax>0)
				{
					if(max == 0){
						max = (currentMax + posScore);
						targetGem = currentTargetGem;
						swapGem = currentSwapGem;
					}else if((currentMax+posScore)>max){
						max = (currentMax + posScore);
						targetGem = currentTargetGem;
						swapGem = currentSwapGem;
					}
					
					// targetGem here is the best pair so far, not necessarily the pair just
					// simulated.
					if(tipGem.type == -1){
						if(tipType == targetGem.type){
							tipGem = targetGem;
						}else{
							tipGem = swapGem;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Removes idle run gems from checkDataList and drops every gem above them in their column. Run
	/// cells that hold a busy gem are recorded per column as fixed rows that falling gems skip
	/// past.
	/// </summary>
	private void DelAndResetRow(){
		Dictionary<int,List<int>> dictionary = new Dictionary<int, List<int>>();
		
		for (int i = 0; i < delDataList.Count; i++) {
			for (int j = checkDataList.Count - 1; j >= 0; j--) {
				if(checkDataList[j].col == delDataList[i].col && checkDataList[j].row == delDataList[i].row && checkDataList[j].state == 0)
				{
					checkDataList.RemoveAt(j);
				}
				else if(checkDataList[j].col == delDataList[i].col && checkDataList[j].row == delDataList[i].row && checkDataList[j].state != 0){
					if(!dictionary.ContainsKey(checkDataList[j].col)){
						List<int> list = new List<int>();
						list.Add(checkDataList[j].row);
						dictionary.Add(checkDataList[j].col,list);
					}else{
						dictionary[checkDataList[j].col].Add(checkDataList[j].row);
					}
				}
			}
		}
						
		// Deletions are taken from the highest row down. Example: deleting (2,4) and then (2,3)
		// moves a gem at (2,6) to 5 and then to 4, and a gem at row 5 to 4 and then to 3.
		// Ascending order would miss gems that had already fallen to the deleted row.
		delDataList.Sort((_gem0,_gem1) => {return _gem1.row.CompareTo(_gem0.row);});
		for (int i = 0; i < delDataList.Count; i++) {
			for (int j = checkDataList.Count - 1; j >= 0; j--) {
				if(checkDataList[j].row > delDataList[i].row && checkDataList[j].col == delDataList[i].col)
				{
					DefGem.SimpleGemData data = checkDataList[j];
					data.row--;
					
					if(dictionary.ContainsKey(checkDataList[j].col)){
						// If a gem lands on a fixed row, it moves down once more and the scan of
						// fixed rows restarts.
						for (int k = 0; k < dictionary[checkDataList[j].col].Count; k++) {
							if(data.row == dictionary[checkDataList[j].col][k]){
								data.row--;
								k = 0;
							}
						}
					}
					checkDataList[j] = data;
				}
			}
		}
		
		// Re-runs detection on the collapsed board, so chain matches add to currentMax. The
		// recursion ends on a pass that finds no run.
		CheckIsCanDelete();
	}
	
	/// <summary>
	/// _gemDataList holds one row (when _isRow is true, sorted by col) or one column (sorted by
	/// row). At each start index it tries runs of 5, then 4, then 3, and the config's
	/// CheckDeleteData decides, for the group's destroy index, whether the types form a match.
	/// </summary>
	private void CheckRowAndCol(List<DefGem.SimpleGemData> _gemDataList, bool _isRow){		
		if(_gemDataList != null && _gemDataList.Count > 0)
		{
			bool isCol = false;
			if(_isRow){
				_gemDataList.Sort((_gem0,_gem1) => {return _gem0.col.CompareTo(_gem1.col);});
			}else{
				isCol = true;
				_gemDataList.Sort((_gem0,_gem1) => {return _gem0.row.CompareTo(_gem1.row);});
			}
			int index = Main.scene.fight.data.GetGemGroupData().destroy;
			for (int i = 0; i < _gemDataList.Count; i++) {			
				bool isState = true;
				List<int> list = new List<int>();
				List<DefGem.SimpleGemData> dataList = new List<DefGem.SimpleGemData>();
				isState = true;
				dataList = GetGemDataList(_gemDataList,i,5,isCol);
				for (int j = 0; j < dataList.Count; j++) {
					list.Add(dataList[j].type);
					if(dataList[j].state != 0){
						isState = false;
					}
				}
				if(list.Count == 5 && Main.config.gem.CheckDeleteData(index,list) && isState){
					// Scores the run by its first gem's type and its length.
					CheckMax(list[0],list.Count);
					
					delDataList.AddRange(dataList);					
					
					// The loop also adds 1 at the end, so the next start is the gem right after
					// the run.
					i = i+4;
					
					isHaveSwap = true;
				}else{
					isState = true;
					list.Clear();
					dataList = GetGemDataList(_gemDataList,i,4,isCol);
					
					for (int j = 0; j < dataList.Count; j++) {
						list.Add(dataList[j].type);
						if(dataList[j].state != 0){
							isState = false;
						}
					}
					if(list.Count == 4 && Main.config.gem.CheckDeleteData(index,list) && isState){
						CheckMax(list[0],list.Count);
						delDataList.AddRange(dataList);					
						
						// Example: in a row with cols 0-7, a run of 4 found at i=1 sets i to 4,
						// and the loop moves on to index 5.
						i = i+3;						
						
						isHaveSwap = true;
					}else{
						isState = true;
						list.Clear();
						dataList = GetGemDataList(_gemDataList,i,3,isCol);
						
						for (int j = 0; j < dataList.Count; j++) {
							list.Add(dataList[j].type);
							if(dataList[j].state != 0){
								isState = false;
							}
						}
						if(list.Count == 3 && Main.config.gem.CheckDeleteData(index,list) && isState){
							CheckMax(list[0],list.Count);
							delDataList.AddRange(dataList);					
							
							i = i+2;							
							
							isHaveSwap = true;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Collects up to _len entries from _startIdx, each one step from the previous along the line.
	/// It stops early at a gap, and returns an empty list if any entry read is busy. Example: cols
	/// 0,1,3 with _len 3 yield two gems, so the caller's length test fails.
	/// </summary>
	private List<DefGem.SimpleGemData> GetGemDataList(List<DefGem.SimpleGemData> _gemDataList, int _startIdx,int _len,bool _isCol){
		List<DefGem.SimpleGemData> dataList = new List<DefGem.SimpleGemData>();
		
		DefGem.SimpleGemData groupGemData;
		groupGemData = new DefGem.SimpleGemData();			
		groupGemData.type = -1;
		for (int i = 0; i < _len; i++) {
			if(_startIdx+i < _gemDataList.Count){
				if(_gemDataList[_startIdx+i].state != 0){//exist data stature
					return new List<DefGem.SimpleGemData>();
				}
				
				if(groupGemData.type == -1){
					groupGemData = _gemDataList[_startIdx+i];
					dataList.Add(_gemDataList[_startIdx+i]);
				}else if(!_isCol){
					if(Mathf.Abs(_gemDataList[_startIdx+i].col - groupGemData.col) == 1 && Mathf.Abs(_gemDataList[_startIdx+i].row - groupGemData.row) == 0){
						groupGemData = _gemDataList[_startIdx+i];
						dataList.Add(_gemDataList[_startIdx+i]);
					}else{//not continue
						return dataList;
					}
				}else{
					if(Mathf.Abs(_gemDataList[_startIdx+i].col - groupGemData.col) == 0 && Mathf.Abs(_gemDataList[_startIdx+i].row - groupGemData.row) == 1){
						groupGemData = _gemDataList[_startIdx+i];
						dataList.Add(_gemDataList[_startIdx+i]);
					}else{//not continue
						return dataList;
					}
				}
				
			}
		}		
		
		return dataList;
	}
	
	/// <summary>
	/// The local max shadows the field; only currentMax is changed. Example: a red run (type 0)
	/// with redMagicFactor 2 and one red-cost skill adds 2*(1+1)=4.
	/// </summary>
	private void CheckMax(int _type, int _num){
		float max = 0.0f;
		
		if(_num == 3){
			max += CheckDel3(1);
			max += CheckDelNum(_num);
		}else if(_num == 4){
			max += CheckDel4(1);
			max += CheckDelNum(_num);
		}else if(_num == 5){
			max += CheckDel5(1);
			max += CheckDelNum(_num);
		}
		
		// Types 0, 1, 2, 3 and 9 are weighted by colour; types 4 to 7 go to their own helpers, and
		// any other type adds nothing here.
		if(_num >= 3){
			if(_type == 0){
				max += CheckRed();
			}else if(_type == 2){
				max += CheckYellow();
			}else if(_type == 1){
				max += CheckBlue();
			}else if(_type == 3){
				max += CheckGreen();
			}else if(_type == 9){
				max += CheckPurple();
			}else if(_type == 7){
				max += CheckRecovery(_num);
			}else if(_type == 6){
				max += CheckBigRecovery(_num);
			}else if(_type == 4){
				max += CheckAtk(_num);
			}else if(_type == 5){
				max += CheckFireAtk(_num);
			}
		}

		currentMax += max;		
	}
	
	/// <summary>
	/// Matches a recorded pair in either order. For example, ((1,2),(1,3)) also matches a query for
	/// ((1,3),(1,2)).
	/// </summary>
	private bool IsCheckSwap(int _col0, int _row0, int _col1, int _row1)
	{
		if(swapList != null)
		{
			for (int i = 0; i < swapList.Count; i++) 
			{
				if(swapList[i].col0 == _col0
				   && swapList[i].row0 == _row0
				   && swapList[i].col1 == _col1
				   && swapList[i].row1 == _row1)
				{
					return true;
				}
				if(swapList[i].col1 == _col0
				   && swapList[i].row1 == _row0
				   && swapList[i].col0 == _col1
				   && swapList[i].row0 == _row1)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	private void SetCheckSwap(int _col0, int _row0, int _col1, int _row1)
	{
		CheckSwap swap;
		swap = new CheckSwap();
		swap.col0 = _col0;
		swap.row0 = _row0;
		swap.col1 = _col1;
		swap.row1 = _row1;
		swapList.Add(swap);
	}
	
	private float CheckMove(float _x, float _y){
		_y = 8 - _y;
		_x ++;
		return 0.0f;
	}
	
	//设计参数
	private float CheckDel3(int _num){
		return 0.0f;
	}
	
	private float CheckDel4(int _num){
		return 0.0f;
	}
	
	private float CheckDel5(int _num){
		return 0.0f;
	}
	
	private float CheckDelNum(int _num){
		return 0.0f;
	}
	
	/// <summary>
	/// Each colour weight is the AI factor times one plus the number of NPC skills costing that
	/// colour. With no such skill, the plain factor is used.
	/// </summary>
	private float CheckRed(){
		return (float)(aiInfo.redMagicFactor * (redSkillCount+1));
	}
	
	private float CheckYellow(){		
		return (float)(aiInfo.yellowMagicFactor * (yellowSkillCount+1));
	}
	
	private float CheckBlue(){
		return (float)(aiInfo.blueMagicFactor * (blueSkillCount+1));
	}
	
	private float CheckGreen(){
		return (float)(aiInfo.greenMagicFactor * (greenSkillCount+1));
	}
	
	private float CheckPurple(){
		return (float)(aiInfo.purpleMagicFactor * ( purpleSkillCount+1));
	}
	
	private float CheckRecovery(int _num){
		
		return 0.0f;
	}
	
	private float CheckBigRecovery(int _num){
		
		return 0.0f;
	}
	
	private float CheckAtk(int _num){
		
		return 0.0f;
	}
	
	private float CheckFireAtk(int _num){
		
		return 0.0f;
	}
	
	/// <summary>
	/// Candidates are the NPC skills with cd 0 whose every positive colour cost is covered by the
	/// NPC's energy for that colour. The highest aiScore wins. Because score starts at 0, skills
	/// with a negative aiScore are never chosen, and 0 is returned when nothing qualifies or
	/// skillDataList is null.
	/// </summary>
	private int CheckSkill(){
		List<DefSkill.SkillData> dataList = new List<DefSkill.SkillData>();
		List<int> idList = new List<int>();
		
		if(npcData.skillDataList!=null){
			for (int i = 0; i < npcData.skillDataList.Count; i++) {
				if(npcData.skillDataList[i].cd == 0){
					DefSkill.SkillData data = Main.config.skill.GetSkillData(npcData.skillDataList[i].skillID);
					
					bool isUse = true;
					
					if(data.skillID != 0){
						if(data.red>0 && npcData.redEnergy<data.red)
						{
							isUse = false;
						}
						if(data.blue>0 && npcData.blueEnergy<data.blue)
						{
							isUse = false;
						}
						if(data.yellow>0 && npcData.yellowEnergy<data.yellow)
						{
							isUse = false;
						}
						if(data.green>0 && npcData.greenEnergy<data.green)
						{
							isUse = false; 
						}
						if(data.purple>0 && npcData.purpleEnergy<data.purple)
						{
							isUse = false;
						}
					}
					
					if(isUse){
						dataList.Add(data);
					}
				}
			}
			
			int score = 0;
			
			for (int i = 0; i < dataList.Count; i++) {
				// score holds the highest aiScore so far; candidates that equal it are
				// collected for a random pick.
				if(dataList[i].aiScore > score){
					score = dataList[i].aiScore;
					idList.Clear();
					idList.Add(dataList[i].skillID);
				}else if(dataList[i].aiScore == score){					
					idList.Add(dataList[i].skillID);
				}
			}
			
			// Puts the winner on its configured cooldown by writing an updated item back into
			// npcData.skillDataList.
			if(idList.Count == 1){
				for (int i = 0; i < npcData.skillDataList.Count; i++) {
					if(npcData.skillDataList[i].skillID == idList[0])
					{
						DefSkill.SkillData config = Main.config.skill.GetSkillData(npcData.skillDataList[i].skillID);
						DefSkill.SkillData data = npcData.skillDataList[i];
						data.cd = config.cd;
						npcData.skillDataList[i] = data;
						break;
					}
				}
				return idList[0];
			}else if(idList.Count > 1){
				// With the int overload of Random.Range, the upper bound is exclusive, so every
				// tied skill can be picked.
				int rand = Random.Range(0,idList.Count);
				for (int i = 0; i < npcData.skillDataList.Count; i++) {
					if(npcData.skillDataList[i].skillID == idList[rand])
					{
						DefSkill.SkillData config = Main.config.skill.GetSkillData(npcData.skillDataList[i].skillID);
						DefSkill.SkillData data = npcData.skillDataList[i];
						data.cd = config.cd;
						npcData.skillDataList[i] = data;
						break;
					}
				}
				return idList[rand];
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Skill picked by the last StartCheckAi, or 0 if none was picked.
	/// </summary>
	public int GetSkillID(){
		return skillID;
	}
}
