/*
 * Enemy data records holding a type, display text, and health and damage stats; the subclasses
 * preset these values.
 */
using UnityEngine;


namespace DralaRio.Database.Enemies
{
	public class Enemy
	{
		public EnemyType type;
		public string name = string.Empty;
		public string description = string.Empty;
		public int health;
		public int damage;
		
		public Enemy()
		{
			type = EnemyType.Default;
			name = "Unnamed Enemy";
			description = "Empty";
			health = 0;
			damage = 0;
		}
		
		/// <summary>
		/// Leaves health and damage at their default of 0.
		/// </summary>
		public Enemy(EnemyType type, string name, string description)
		{
			this.type = type;
			this.name = name;
			this.description = description;
		}
	}
	
	public class Spider : Enemy
	{
		
		/// <summary>
		/// Forwards to the three-argument constructor, so health and damage remain 0.
		/// </summary>
		public Spider(EnemyType type, string name, string description): base(type, name, description)
		{
		}
		
	}
	
	public class PoisonousSpider : Enemy
	{
		
		/// <summary>
		/// The implicit base() call runs Enemy's defaults first, and these values then replace
		/// them.
		/// </summary>
		public PoisonousSpider()
		{
			type = EnemyType.Spider;
			name = "Poisonous Spider";
			description = "Is very dangerous and shoots venom out of it's fangs " +
				"\n\nPoison damage 8";
			health = 20;
			damage = 1;
		}
		
	}
	
	public class WebSpider : Enemy
	{
		
		public WebSpider()
		{
			type = EnemyType.Spider;
			name = "Web Spider";
			description = "Spits web that slows you down" +
				"\n\n10% Research: Reduce 1 point from slow down" +
				"\n\n100% Research: Reduce slowdown to 1 second and you're immune to projectile damage";
			health = 5;
			damage = 1;
		}
		
	}
}
