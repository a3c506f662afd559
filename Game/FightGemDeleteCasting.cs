/*
 * Every method body here is empty, so calling Casting changes nothing.
 */
using UnityEngine;
public class FightGemDeleteCasting {
	public FightGemDeleteCasting() {
	}

	public void Destroy() {
	}

	public void Casting( int _type, int _count ) {
	}
}
