/*
 * Holds an enemy's name, damage and shoot and unyielding flags; CreateEnemyClass overwrites all
 * four together.
 */
using UnityEngine;

public class EnemyClass
{
	 public string enemyName = string.Empty;
	 public int damage;
	 public bool shoot;
	 public bool unyielding;

	 public void CreateEnemyClass(string _name, int _damage, bool _shoot, bool _unyielding)
	 {
			enemyName = _name;
			damage = _damage;
			shoot = _shoot;
			unyielding = _unyielding;
	 }//end CreateEnemyClass
}//end EnemyClass
