/*
 * Turns a cleared group of gems into battle effects. Casting picks a list of effect entries by the
 * group's size from the data for that gem's type and ID. It then calls each entry's method on this
 * object by name through reflection. The effect methods add energy, deal damage, heal, or queue
 * nearby gems for deletion. Casting stores the acting side in a field that the effect methods
 * read, so that field must be set before any effect runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;
public class FightGemCasting {
	/// <summary>
	/// Set from the fight controller at the start of each Casting call and read by every effect
	/// method as the caster. An effect method called outside Casting uses whichever side the last
	/// Casting stored.
	/// </summary>
	DefFight.Controller player      = DefFight.Controller. NULL;
	DefFight.Controller anotherPlayer      = DefFight.Controller. NULL;
	/// <summary>
	/// Replaced by the result of each DelAround call, so it only holds the neighbours from the most
	/// recent call.
	/// </summary>
	List<DefGem.SimpleGemData> delDataList = new List<DefGem.SimpleGemData>();

	public FightGemCasting() {
		Init();
	}

	void Init() {

	}

	public void Destroy() {
	}

	/// <summary>
	/// Reset gems are skipped, and so is a lookup that returns type -1 or ID 0. Otherwise the group
	/// size in count selects the effect list: 1, 3, 4 or 5. Any other count, for example 2 or 6,
	/// runs nothing.
	/// </summary>
	public void Casting( DefFight.GemDeleteData _gemDelData ) {
		if( _gemDelData.gemData. type == (int)DefGem.Type. RESET ) return;

		// This must run before the effects, because each effect reads player to decide whose stats
		// to use and which side counts as its own.
		player = Main.scene.fight.controller.GetController();
		if( player == DefFight.Controller. NPC) {
			anotherPlayer = DefFight.Controller. PLAYER;
		} else if( player == DefFight.Controller. PLAYER) {
			anotherPlayer = DefFight.Controller. NPC;
		}

		DefGem.GemCastingData casData = Main.scene.fight.data.GetGemCastingData( _gemDelData.gemData.type, _gemDelData.gemData.ID);
		// A lookup with type -1 or ID 0 is treated as having no casting data, and nothing is
		// applied.
		if( casData.type == -1 || casData.ID == 0) return;

		int count = _gemDelData.count;
		if( count == 3) {
			for( int i = 0 ; i < casData.threeFunList. Count ; i ++ ) {
				// Each entry's fun string must name a public method of this class that takes
				// (SimpleGemData, List<int>, int). An unknown name gives null and is skipped, but
				// a matching name with a different parameter list makes Invoke throw.
				MethodInfo method = this.GetType(). GetMethod( casData.threeFunList[ i ]. fun);
				if( method != null ) {
					// The order here must match the effect methods' parameters: the cleared gem,
					// the entry's integer parameters, then the group's par value.
					object[] args = {
						_gemDelData.gemData,
						casData.threeFunList[ i ]. parList,
						_gemDelData.par
					};
					method. Invoke (this, args);
				}
			}
		} else if ( count == 4) {
			for( int i = 0 ; i < casData.fourFunList. Count ; i ++ ) {
				MethodInfo method = this.GetType(). GetMethod( casData.fourFunList[ i ]. fun);
				if( method != null ) {
					object[] args = {
						_gemDelData.gemData,
						casData.fourFunList[ i ]. parList,
						_gemDelData.par
					};
					method. Invoke (this, args);
				}
			}
		} else if ( count == 5) {
			for( int i = 0 ; i < casData.fiveFunList. Count ; i ++ ) {
				MethodInfo method = this.GetType(). GetMethod( casData.fiveFunList[ i ]. fun);
				if( method != null ) {
					object[] args = {
						_gemDelData.gemData,
						casData.fiveFunList[ i ]. parList,
						_gemDelData.par
					};
					method. Invoke (this, args);
				}
			}
		} else if ( count == 1) {
			for( int i = 0 ; i < casData.oneFunList. Count ; i ++ ) {
				MethodInfo method = this.GetType(). GetMethod( casData.oneFunList[ i ]. fun);
				if( method != null ) {
					object[] args = {
						_gemDelData.gemData,
						casData.oneFunList[ i ]. parList,
						_gemDelData.par
					};
					method. Invoke (this, args);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds red energy to the caster. The amount is _praList[0] scaled by _par as a percentage and
	/// then truncated, so 30 with _par 150 gives 45, and 7 with _par 33 gives 2.31, which becomes
	/// 2. A null or empty list adds nothing. The other four colour methods below work the same way.
	/// </summary>
	public void AddRedEnergy( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 1 ) {
			int addValue = (int)( (float)_praList[ 0]  * (float)_par / 100 );
			Main.scene.fight.data.AddMagic( player, (int)DefFight.EnergyType. RED , addValue);
		}
	}
	
	public void AddBlueEnergy( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 1 ) {
			int addValue = (int)( (float)_praList[ 0]  * (float)_par / 100 );
			Main.scene.fight.data.AddMagic( player, (int)DefFight.EnergyType. BLUE , addValue);
		}
	}

	public void AddYellowEnergy( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 1 ) {
			int addValue = (int)( (float)_praList[ 0]  * (float)_par / 100 );
			Main.scene.fight.data.AddMagic( player, (int)DefFight.EnergyType. YELLOW , addValue);
		}
	}

	public void AddGreenEnergy( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 1 ) {
			int addValue = (int)( (float)_praList[ 0]  * (float)_par / 100 );
			Main.scene.fight.data.AddMagic( player, (int)DefFight.EnergyType. GREEN , addValue);
		}
	}

	public void AddPurpleEnergy( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 1 ) {
			int addValue = (int)( (float)_praList[ 0]  * (float)_par / 100 );
			Main.scene.fight.data.AddMagic( player, (int)DefFight.EnergyType. PURPLE , addValue);
		}
	}

	/// <summary>
	/// _praList[0] picks the target and _praList[1] is the base amount, which is multiplied by the
	/// caster's attack. _par is not used here. A list with fewer than two entries does nothing.
	/// </summary>
	public void Damage( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 2 ) {
			int controller = _praList[ 0];
			int value = _praList[ 1];

			// 补充参数
			DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData( player);
			// For example, a base of 5 with attack 12 deals 60.
			value *= data. attack ;

			// 转换目标
			if( controller == 0 ) {
				Main.scene.fight.data.Damage( DefFight.Controller. NPC , value);
				Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , value);
			} else if( controller == 1 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Damage( DefFight.Controller. NPC , value);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , value);
				}
			} else if( controller == 2 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , value);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Damage( DefFight.Controller. NPC , value);
				}
			}
		}
	}

	/// <summary>
	/// Deals _praList[1] percent of the target's own totalHp, using the same target codes as
	/// Damage. Attack is not applied here.
	/// </summary>
	public void DamagePercent( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 2 ) {
			int controller = _praList[ 0];
			int value = _praList[ 1];

			int realValue = 0;
			DefFight.FightPlayerData data = new DefFight.FightPlayerData();

			// 转换目标
			if( controller == 0 ) {
				data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
				// With totalHp 800 and value 25 this deals 200. With totalHp 333 and value 10 it
				// deals 33.3, which truncates to 33. Under code 0 each side takes a share of its
				// own totalHp, so the two sides can lose different amounts.
				realValue = (int)(data. totalHp * (value / 100f) );
				Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , realValue);

				data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
				realValue = (int)( data. totalHp * (value / 100f) );
				Main.scene.fight.data.Damage( DefFight.Controller. NPC , realValue);
			} else if( controller == 1 ) {
				if( player == DefFight.Controller. NPC) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Damage( DefFight.Controller. NPC , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , realValue);
				}
			} else if( controller == 2 ) {
				if( player == DefFight.Controller. NPC) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Damage( DefFight.Controller. PLAYER , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Damage( DefFight.Controller. NPC , realValue);
				}
			}
		}
	}

	/// <summary>
	/// Heals by _praList[1] times the caster's attack, using the same target codes as Damage. For
	/// example, 4 with attack 15 heals 60. _par is not used.
	/// </summary>
	public void Recovery( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 2 ) {
			int controller = _praList[ 0];
			int value = _praList[ 1];

			// 补充参数
			DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData( player);
			value *= data. attack ;

			// 转换目标
			if( controller == 0 ) {
				Main.scene.fight.data.Recovery( DefFight.Controller. NPC , value);
				Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , value);
			} else if( controller == 1 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , value);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , value);
				}
			} else if( controller == 2 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , value);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , value);
				}
			}
		}
	}

	/// <summary>
	/// Heals by a percentage of the caster's attack rather than a multiple of it. With attack 40
	/// and value 50, realValue is 20. The same amount goes to every target the code picks.
	/// </summary>
	public void RecoveryPercentAtk( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 2 ) {
			int controller = _praList[ 0];
			int value = _praList[ 1];

			DefFight.FightPlayerData data = Main.scene.fight.data.GetPlayerData( player);
			int realValue = (int)( data. attack * (value / 100f) );
			// 转换目标
			if( controller == 0 ) {
				Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
				Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);
			} else if( controller == 1 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);
				}
			} else if( controller == 2 ) {
				if( player == DefFight.Controller. NPC) {
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
				}
			}
		}
	}

	/// <summary>
	/// Heals each target by _praList[1] percent of that target's own totalHp, using the same target
	/// codes and truncation as DamagePercent.
	/// </summary>
	public void RecoveryPercent( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		if( _praList != null && _praList. Count >= 2 ) {
			int controller = _praList[ 0];
			int value = _praList[ 1];

			int realValue = 0;
			DefFight.FightPlayerData data = new DefFight.FightPlayerData();

			// 转换目标
			if( controller == 0 ) {
				data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
				realValue = (int)( data. totalHp * (value / 100f) );
				Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);

				data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
				realValue = (int)( data. totalHp * (value / 100f) );
				Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
			} else if( controller == 1 ) {
				if( player == DefFight.Controller. NPC) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);
				}
			} else if( controller == 2 ) {
				if( player == DefFight.Controller. NPC) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. PLAYER);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Recovery( DefFight.Controller. PLAYER , realValue);
				} else if( player == DefFight.Controller. PLAYER) {
					data = Main.scene.fight.data.GetPlayerData( DefFight.Controller. NPC);
					realValue = (int)( data. totalHp * (value / 100f) );
					Main.scene.fight.data.Recovery( DefFight.Controller. NPC , realValue);
				}
			}
		}
	}

	/// <summary>
	/// Queues the gems next to the cleared gem for deletion. The neighbour list comes from the
	/// board for the gem's column and row, and a null list queues nothing.
	/// </summary>
	public void DelAround( DefGem.SimpleGemData _gem, List<int> _praList, int _par) {
		delDataList = Main.scene.fight.gem.GetGemListDataNear( _gem.col, _gem.row);
		if( delDataList != null ) {
			for( int i = 0 ; i < delDataList. Count ; i ++ ) {
				// 排除自己
				if( delDataList[i]. col == _gem.col && delDataList[i]. row == _gem.row ) {
					continue;
				}
				// Gems are queued one at a time here, not deleted immediately.
				Main.scene.fight.gem.AddDelOne( delDataList[i] );
			}
		}
	}
}
