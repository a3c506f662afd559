/*
 * Shows the movement arrows for one map cell. All eight arrows are hidden first, then each arrow
 * whose flag is set in the cell's direction bitmask is shown. A cell with direction 0 shows no
 * arrows.
 */
using UnityEngine;

public class FightMapGridObj : MonoBehaviour {
	public int col;
	public int row;
	public GameObject up;
	public GameObject down;
	public GameObject right;
	public GameObject left;
	public GameObject upLeft;
	public GameObject upRight;
	public GameObject downLeft;
	public GameObject downRight;

	void Awake () {
	}

	void Start () {
	}

	public void SetInfo( DefChapter.BattlePathData _data ) {
		// 消除所有方向提示
		up.gameObject.SetActive( false );
		down.gameObject.SetActive( false );
		right.gameObject.SetActive( false );
		left.gameObject.SetActive( false );
		upLeft.gameObject.SetActive( false );
		upRight.gameObject.SetActive( false );
		downLeft.gameObject.SetActive( false );
		downRight.gameObject.SetActive( false );

		// 开启可以移动的提示
		if( ( _data. direction & (int)DefChapter.BattlePathDirection.UP ) > 0 ) {
			up.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.UP_RIGHT ) > 0 ) {
			upRight.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.RIGHT ) > 0 ) {
			right.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.DOWN_RIGHT ) > 0 ) {
			downRight.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.DOWN ) > 0 ) {
			down.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.DOWN_LEFT ) > 0 ) {
			downLeft.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.LEFT ) > 0 ) {
			left.gameObject.SetActive( true );
		}

		if( ( _data. direction & (int)DefChapter.BattlePathDirection.UP_LEFT ) > 0 ) {
			upLeft.gameObject.SetActive( true );
		}
	}
}
