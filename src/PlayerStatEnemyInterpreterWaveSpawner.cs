/*
 * Wave-spawner interpreter that keeps all of the base behaviour.
 */
using UnityEngine;

public class PlayerStatEnemyInterpreterWaveSpawner : PlayerStatEnemyInterpreter {

}
