/*
 * Plain data record for a projectile's motion, damage, damage type and which side fired it, with
 * neutral defaults.
 */
using UnityEngine;
public class Projectile
{
	public float speed = 0;
	public float gravity = 0;
	public float velocity = 0;
	public int damage = 0;
	public bool useGravity = false;
	public enum Parent { None, Player, Enemy };
	public Parent projectileParent = Parent.None;
	public DralaRio.Database.DamageType damageType = DralaRio.Database.DamageType.Default;
}
