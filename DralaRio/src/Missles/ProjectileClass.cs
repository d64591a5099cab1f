/*
 * Plain data holder for a projectile's speed, damage and owner, set together through
 * SetProjectileValues.
 */
using UnityEngine;

public class ProjectileClass
{
	public enum ProjectileParent { Player = 1, Enemy = 2 };

	public float speed;
	public int damage;
	public ProjectileParent projectileParent;

	public void SetProjectileValues(float _speed, int _damage,  ProjectileParent _parent)
	{
		speed = _speed;
		damage = _damage;
		projectileParent = _parent;
	}

}
