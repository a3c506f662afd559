/*
 * Finds a pair of neighbouring gems on the fight board that the player could swap, and picks which
 * of the two to highlight as a hint. IsHaveSwap walks the gem list from Main.scene.fight.gem and
 * tries CheckUp, CheckDown, CheckLeft and CheckRight on each gem, in that order. Each of those
 * builds copies of the row and column a swap would touch, with the two gems' types exchanged. On
 * the first hit IsHaveSwap stores the pair in selectGem and swapGem, and CheckTipGem chooses
 * tipGem. The getters only report what the last IsHaveSwap stored, and ClearSwapGem empties all
 * three slots by setting their type to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightSwapCheck {

    /// <summary>
    /// The gem whose move was found; IsHaveSwap sets it to the scanned gem's data unchanged.
    /// </summary>
    private DefGem.SimpleGemData selectGem;
    /// <summary>
    /// The neighbour the selected gem would trade places with, filled in by IsHaveSwap next to
    /// selectGem.
    /// </summary>
    private DefGem.SimpleGemData swapGem;
    /// <summary>
    /// The one gem of the pair to highlight, copied from selectGem or swapGem by CheckTipGem.
    /// </summary>
    private DefGem.SimpleGemData tipGem;
    public FightSwapCheck() {
        Init();
    }

    private void Init() {

    }

    public void Destroy() {
    }
    public void Run(float _time) {
    }

    /// <summary>
    /// 是否有連線交換可能
    /// </summary>
    public bool IsHaveSwapGem() {
        // A type of -1 marks an empty slot, as ClearSwapGem sets it, so a pair exists only when
        // both slots are filled.
        if (selectGem.type != -1 && swapGem.type != -1) {
            return true;
        }
        return false;
    }

    public List<DefGem.SimpleGemData> GetSwapGemList() {
        // A new list is built on each call with the selected gem at index 0 and its swap partner
        // at index 1.
        List<DefGem.SimpleGemData> swapGemList = new List<DefGem.SimpleGemData>();
        swapGemList.Add(selectGem);
        swapGemList.Add(swapGem);
        return swapGemList;
    }



    /// <summary>
    /// 是否有消去提示
    /// </summary>
    public bool IsHaveSwapTip() {
        // Only tipGem is tested; IsHaveSwap sets it together with the pair, and ClearSwapGem
        // clears it with them.
        if (tipGem.type != -1) {
            return true;
        }
        return false;
    }

    public DefGem.SimpleGemData GetSwapTip() {
        // Meaningful only after IsHaveSwap has found a pair, so callers check IsHaveSwapTip first.
        return tipGem;
    }

    public void ClearSwapGem() {
        // Only the type is reset and row and column keep their old values, because every reader
        // here tests type alone against -1.
        selectGem.type = -1;
        swapGem.type = -1;
        tipGem.type = -1;
    }
    /// <summary>
    /// 是否還有方塊能交換
    /// </summary>
    public bool IsHaveSwap() {
        // Without an active fight there is no board to scan, so the method returns false and
        // leaves the stored fields as they were.
        if(Main.scene.fight != null) {
            // GetGemType also searches this same list to find the partner's type.
            List<DefGem.SimpleGemData> simpleData = Main.scene.fight.gem.GetGemDateList();
            if (simpleData != null) {
                // Gems are tried in list order, and for each gem the directions up, down, left and
                // right in turn. The first direction that reports a deletion ends the scan, so
                // later gems are never examined.
                foreach (DefGem.SimpleGemData gemData in simpleData) {
                    DefFight.HaveDeleteData data = CheckUp(gemData);
                    if (data.isHaveDelete) {
                        selectGem = gemData;
                        // swapGem starts as a copy of the selected gem's data, its row or column is
                        // shifted, and its type is taken from the neighbour at that position, so the
                        // type checks in CheckTipGem see each gem's own type.
                        swapGem = gemData;
                        // Up means one row higher: a gem at row 2, col 3 pairs with row 3, col 3.
                        swapGem.row = swapGem.row + 1;
                        swapGem.type = GetGemType(simpleData, swapGem.row, swapGem.col);
                        CheckTipGem(data);
                        return true;
                    }
                    data = CheckDown(gemData);
                    if (data.isHaveDelete) {
                        selectGem = gemData;
                        swapGem = gemData;
                        // Down means one row lower: a gem at row 2, col 3 pairs with row 1, col 3.
                        swapGem.row = swapGem.row - 1;
                        swapGem.type = GetGemType(simpleData, swapGem.row, swapGem.col);
                        CheckTipGem(data);
                        return true;
                    }
                    data = CheckLeft(gemData);
                    if (data.isHaveDelete) {
                        selectGem = gemData;
                        swapGem = gemData;
                        // Left means one column lower: a gem at row 2, col 3 pairs with row 2, col
                        // 2.
                        swapGem.col = swapGem.col - 1;
                        swapGem.type = GetGemType(simpleData, swapGem.row, swapGem.col);
                        CheckTipGem(data);
                        return true;
                    }

                    data = CheckRight(gemData);
                    if (data.isHaveDelete) {
                        selectGem = gemData;
                        swapGem = gemData;
                        // Right means one column higher: a gem at row 2, col 3 pairs with row 2,
                        // col 4.
                        swapGem.col = swapGem.col + 1;
                        swapGem.type = GetGemType(simpleData, swapGem.row, swapGem.col);
                        CheckTipGem(data);
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Searches the whole list in order and returns the type of the first gem at the given row and
    /// column. When no gem has that position it returns -1, the same marker used for an empty slot.
    /// </summary>
    private int GetGemType(List<DefGem.SimpleGemData> _list, int _row, int _col) {
        foreach (DefGem.SimpleGemData gem in _list) {
            if (gem.row == _row && gem.col == _col) {
                return gem.type;
            }
        }
        return -1;
    }
    /// <summary>
    /// Picks which gem of the pair the hint points at, in three tiers. The first tier is types 4
    /// and 5: if the deleted type is one of them, the selected gem is chosen when it carries 4 or
    /// 5, and its partner otherwise.
    /// </summary>
    private void CheckTipGem(DefFight.HaveDeleteData _haveDeleteData) {
        if (_haveDeleteData.deleteGemType == 5 || _haveDeleteData.deleteGemType == 4) {  //spare cross are not normal gem,put in first checking
            if (selectGem.type == 5 || selectGem.type == 4) {
                tipGem = selectGem;
            }
            else {
                tipGem = swapGem;
            }
        }
        else {
          
            // When IsTypeGem accepts the deleted type and either gem is type 8, that gem becomes
            // the tip. If both are type 8, the selected gem is preferred.
            if (Main.scene.fight.gem.IsTypeGem(_haveDeleteData.deleteGemType) && (selectGem.type == 8 || swapGem.type == 8)) {
                if (selectGem.type == 8) {
                    tipGem = selectGem;
                }
                else {
                    tipGem = swapGem;
                }
            }
            else {

                // In all other cases the selected gem is the tip only if it already has the
                // deleted type, and the partner is the tip otherwise. For deleteGemType 2, a
                // selected gem of type 3 and a partner of type 2, the partner is chosen.
                if (selectGem.type == _haveDeleteData.deleteGemType) {
                    tipGem = selectGem;
                }
                else {
                    tipGem = swapGem;
                }
            }
          
        }
 
    }



    // 得到方塊消除數量
    private DefFight.HaveDeleteData CheckUp(DefGem.SimpleGemData _gem) {
        // Simulates swapping _gem with the gem one row above it in the same column. updata becomes
        // a copy of that column with the two types exchanged. downdata becomes a copy of the row
        // above, with _gem's type put in _gem's column, where it lands after the move.
        if (Main.scene.fight != null) {

            // Rows run from 0 to 7, so a gem in row 7 has no upper neighbour: 7 + 1 = 8 meets this
            // check.
            if (_gem.row + 1 >= 8) {
                DefFight.HaveDeleteData returnData = new DefFight.HaveDeleteData();
                returnData.isHaveDelete = false;
                returnData.deleteGemType = -1;
                return returnData;
            }
            // 得到方塊訊息
            List<DefGem.SimpleGemData> gemData = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> updata = new List<DefGem.SimpleGemData>();
            List<DefGem.SimpleGemData> downdata = new List<DefGem.SimpleGemData>();
            DefGem.SimpleGemData tempSimpleGemData;
            int earlierType = -1;
            for (int i = 0; i < gemData.Count; i++) {

                // 同一 col 一至上
                if (gemData[i].col == _gem.col) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                    // 取得原本資料
                    if (tempSimpleGemData.row == _gem.row + 1) {
                        // Saves the upper neighbour's type before the second loop overwrites that
                        // cell with _gem's type.
                        earlierType = tempSimpleGemData.type;
                    }
                    
                    updata.Add(tempSimpleGemData);
                }
                if (gemData[i].row == _gem.row + 1) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                     // In the row above, the cell in _gem's column is where _gem ends up after the
                     // swap.
                     if (tempSimpleGemData.col == _gem.col) {
                       tempSimpleGemData.type = _gem.type;
                    }
                    downdata.Add(tempSimpleGemData);
                }
            }
            // Completes the exchange in the column copy. For _gem of type 1 at row 2 under a
            // type-2 gem at row 3, row 3 becomes 1 and row 2 becomes 2. Each edited element is
            // written back into the list by index.
            for (int i = 0; i < updata.Count; i++) {
                if (updata[i].row == _gem.row + 1) {
                    tempSimpleGemData = updata[i];
                    tempSimpleGemData.type = _gem.type;
                    updata[i] = tempSimpleGemData;
                }
                else if (updata[i].row == _gem.row) {
                    tempSimpleGemData = updata[i];
                    tempSimpleGemData.type = earlierType;
                    updata[i] = tempSimpleGemData;
                }
            }
          

        }
        DefFight.HaveDeleteData returnData2 = new DefFight.HaveDeleteData();
        returnData2.isHaveDelete = false;
        returnData2.deleteGemType = -1;
        return returnData2;
    }
    private DefFight.HaveDeleteData CheckDown(DefGem.SimpleGemData _gem) {
        // Mirror of CheckUp for the gem one row below. updata becomes the column with _gem and its
        // lower neighbour exchanged, and downdata becomes the row below with _gem's type in its
        // column.
        if (Main.scene.fight != null) {

            // Row 0 is the lower edge, and a gem there has no lower neighbour because 0 - 1 is
            // negative.
            if (_gem.row - 1 <0) {
                DefFight.HaveDeleteData returnData = new DefFight.HaveDeleteData();
                returnData.isHaveDelete = false;
                returnData.deleteGemType = -1;
                return returnData;
            }
            // 得到方塊訊息
            List<DefGem.SimpleGemData> gemData = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> updata = new List<DefGem.SimpleGemData>();
            List<DefGem.SimpleGemData> downdata = new List<DefGem.SimpleGemData>();
            DefGem.SimpleGemData tempSimpleGemData;
            int earlierType = -1;
            for (int i = 0; i < gemData.Count; i++) {

                // 同一 col 一至上
                if (gemData[i].col == _gem.col) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                    // 取得原本資料
                    if (tempSimpleGemData.row == _gem.row -1) {
                        // Saves the lower neighbour's type before the second loop overwrites that
                        // cell.
                        earlierType = tempSimpleGemData.type;
                    }

                    updata.Add(tempSimpleGemData);
                }
                if (gemData[i].row == _gem.row - 1) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                    if (tempSimpleGemData.col == _gem.col) { 
                        tempSimpleGemData.type = _gem.type;
                    }
                    downdata.Add(tempSimpleGemData);
                }
            }
            // For _gem of type 1 at row 2 above a type-4 gem at row 1, the copy gets 1 at row 1
            // and 4 at row 2.
            for (int i = 0; i < updata.Count; i++) {
                if (updata[i].row == _gem.row - 1) {
                    tempSimpleGemData = updata[i];
                    tempSimpleGemData.type = _gem.type;
                    updata[i] = tempSimpleGemData;
                }
                else if (updata[i].row == _gem.row) {
                    tempSimpleGemData = updata[i];
                    tempSimpleGemData.type = earlierType;
                    updata[i] = tempSimpleGemData;
                }
            }
          

        }
        DefFight.HaveDeleteData returnData2 = new DefFight.HaveDeleteData();
        returnData2.isHaveDelete = false;
        returnData2.deleteGemType = -1;
        return returnData2;
    }

    private DefFight.HaveDeleteData CheckLeft(DefGem.SimpleGemData _gem) {
        // Simulates swapping _gem with its left neighbour, with the roles of the lists turned
        // around. updata is a copy of column col - 1 with _gem's type at _gem's row, where it
        // lands after the move. downdata is a copy of _gem's row, in which the two types are
        // exchanged.
        if (Main.scene.fight != null) {

            // Column 0 is the left edge, so a negative col - 1 means there is no left neighbour.
            if (_gem.col - 1 <0) {
                DefFight.HaveDeleteData returnData = new DefFight.HaveDeleteData();
                returnData.isHaveDelete = false;
                returnData.deleteGemType = -1;
                return returnData;
            }
            // 得到方塊訊息
            List<DefGem.SimpleGemData> gemData = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> updata = new List<DefGem.SimpleGemData>();
            List<DefGem.SimpleGemData> downdata = new List<DefGem.SimpleGemData>();
            DefGem.SimpleGemData tempSimpleGemData;
            int earlierType = -1;
            for (int i = 0; i < gemData.Count; i++) {

                // 同一 col 一至上
                if (gemData[i].col == _gem.col-1) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                   if (tempSimpleGemData.row == _gem.row) {
                        tempSimpleGemData.type = _gem.type;
                    }
           
              
                    updata.Add(tempSimpleGemData);
                }
                if (gemData[i].row == _gem.row) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                    // 取得原本資料
                    if (tempSimpleGemData.col == _gem.col - 1) {
                        earlierType = tempSimpleGemData.type;
                    }
                    
                    downdata.Add(tempSimpleGemData);
                }
            }
            // For _gem of type 1 at col 3 beside a type-2 gem at col 2, the row copy gets 1 at col
            // 2 and 2 at col 3.
            for (int i = 0; i < downdata.Count; i++) {
                if (downdata[i].col == _gem.col- 1) {
                    tempSimpleGemData = downdata[i];
                    tempSimpleGemData.type = _gem.type;
                    downdata[i] = tempSimpleGemData;
                }
                else if (downdata[i].col == _gem.col) {
                    tempSimpleGemData = downdata[i];
                    tempSimpleGemData.type = earlierType;
                    downdata[i] = tempSimpleGemData;
                }
            }
          

        }
        DefFight.HaveDeleteData returnData2 = new DefFight.HaveDeleteData();
        returnData2.isHaveDelete = false;
        returnData2.deleteGemType = -1;
        return returnData2;
    }

    private DefFight.HaveDeleteData CheckRight(DefGem.SimpleGemData _gem) {
        // Same as CheckLeft, but with the right neighbour at col + 1.
        if (Main.scene.fight != null) {
            // Columns run from 0 to 7, so a gem in column 7 has no right neighbour: 7 + 1 = 8
            // meets this check.
            if (_gem.col + 1 >= 8) {
                DefFight.HaveDeleteData returnData = new DefFight.HaveDeleteData();
                returnData.isHaveDelete = false;
                returnData.deleteGemType = -1;
                return returnData;
            }
            // 得到方塊訊息
            List<DefGem.SimpleGemData> gemData = Main.scene.fight.gem.GetGemDateList();
            List<DefGem.SimpleGemData> updata = new List<DefGem.SimpleGemData>();
            List<DefGem.SimpleGemData> downdata = new List<DefGem.SimpleGemData>();
            DefGem.SimpleGemData tempSimpleGemData;
            int earlierType = -1;
            for (int i = 0; i < gemData.Count; i++) {

                // 同一 col 一至上
                if (gemData[i].col == _gem.col +1) {
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                 
                    if (tempSimpleGemData.row == _gem.row) {
                        tempSimpleGemData.type = _gem.type;
                    }
                 
                updata.Add(tempSimpleGemData);
                }
                    
                if (gemData[i].row == _gem.row) {         
                    tempSimpleGemData = new DefGem.SimpleGemData();
                    tempSimpleGemData.col = gemData[i].col;
                    tempSimpleGemData.row = gemData[i].row;
                    tempSimpleGemData.type = gemData[i].type;
                    if (tempSimpleGemData.col == _gem.col +1) {
                        // Saves the right neighbour's type before the row copy is edited.
                        earlierType = tempSimpleGemData.type;
                    }
                 
                    downdata.Add(tempSimpleGemData);
                }
            }
            // For _gem of type 1 at col 3 beside a type-2 gem at col 4, the row copy gets 1 at col
            // 4 and 2 at col 3.
            for (int i = 0; i < downdata.Count; i++) {
                if (downdata[i].col == _gem.col +1) {
                    tempSimpleGemData = downdata[i];
                    tempSimpleGemData.type = _gem.type;
                    downdata[i] = tempSimpleGemData;
                }
                else if (downdata[i].col == _gem.col) {
                    tempSimpleGemData = downdata[i];
                    tempSimpleGemData.type = earlierType;
                    downdata[i] = tempSimpleGemData;
                }
            }
            
        }
        DefFight.HaveDeleteData returnData2 = new DefFight.HaveDeleteData();
        returnData2.isHaveDelete = false;
        returnData2.deleteGemType = -1;
        return returnData2;
    }
}
