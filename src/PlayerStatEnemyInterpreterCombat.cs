/*
 * Combat interpreter whose Start skips the base pause.
 */
using UnityEngine;

public class PlayerStatEnemyInterpreterCombat : PlayerStatEnemyInterpreter {

	public override void Start(){
	}
}
