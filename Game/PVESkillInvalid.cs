/*
 * Decides whether a skill is blocked at a given call site by running the skill's configured
 * invalid-rules. Each rule names a public method of this class, which is found by reflection and
 * called with the skill and the rule's parameter list. Check must run first: it stores both
 * controllers and clears the flag. The rule methods only ever set the flag to true, and IsInvalid
 * then reads the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class PVESkillInvalid {
    PVEDef.Controller currentPlayer;
    PVEDef.Controller otherPlayer;
    bool isInvalid;
    public PVESkillInvalid() {
        Init();
    }
    void Init() {
       
    }

    public void Destroy() {
       
    }

    public void Check(DefSkill.SkillData _skillData, string _functionName, PVEDef.Controller _currentPlayer, PVEDef.Controller _otherPlayer) {
        currentPlayer = _currentPlayer;
        otherPlayer = _otherPlayer;
        isInvalid = false;

        // A skill ID of 0 skips all rules, so such a skill is never invalid.
        if(_skillData.skillID != 0 && _skillData.invalidList != null) {
            for(int i = 0; i < _skillData.invalidList.Count; i++) {
                if(_skillData.invalidList[i].targetFunction == _functionName) {
                    // GetMethod finds a public method by name, and rule names that match none are
                    // skipped. A matched method must take a SkillData and a List<int> in that
                    // order to fit paraArr.
                    MethodInfo method = GetType().GetMethod(_skillData.invalidList[i].function);
                    if(method != null) {
                        object[] paraArr = { _skillData, _skillData.invalidList[i].parList };
                        method.Invoke(this, paraArr);
                    }
                }
            }
        }
    }

    /// <summary>
    /// _praList[0] is the mode and the rest are buff IDs checked on the current player. Mode 1
    /// blocks if any of them is present; mode 2 blocks only if all are. For example, [2, 5, 7] with
    /// only buff 5 gives haveCount 1, not 2, so the skill stays valid.
    /// </summary>
    public void MyIsHaveBuff(DefSkill.SkillData _skillData, List<int> _praList) {
        if(_praList != null && _praList.Count >= 2) {
            int mode = _praList[0];
            int haveCount = 0;
            for(int i = 1; i < _praList.Count; i++) {
                if(Main.scene.fightPVE.buff.IsHaveBuff(currentPlayer, _praList[i])) {
                    haveCount++;
                }
            }

            if(mode == 1 && haveCount > 0) {
                isInvalid = true;
            } else if(mode == 2 && haveCount == _praList.Count - 1) {
                isInvalid = true;
            }
        }
    }

    /// <summary>
    /// Same rules as MyIsHaveBuff, checked against the opposing controller.
    /// </summary>
    public void EnemyIsHaveBuff(DefSkill.SkillData _skillData, List<int> _praList) {
        if(_praList != null && _praList.Count >= 2) {
            int mode = _praList[0];
            int haveCount = 0;
            for(int i = 1; i < _praList.Count; i++) {
                if(Main.scene.fightPVE.buff.IsHaveBuff(otherPlayer, _praList[i])) {
                    haveCount++;
                }
            }

            if(mode == 1 && haveCount > 0) {
                isInvalid = true;
            } else if(mode == 2 && haveCount == _praList.Count - 1) {
                isInvalid = true;
            }
        }
    }

    public bool IsInvalid() {
        return isInvalid;
    }
}
