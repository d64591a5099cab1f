using UnityEngine;
using DralaRio.Gameplay;
//Impliments the Boss Class under EnemyBossController.Boss class
public class EnemyBoss
{
	 public GameObject gameobj = null;
	 
	 //Used to store current position of the current parsed GameObject
	 public Vector3 startPos = new Vector3(0,0,0);

	 /// <summary>
	 /// Stores both values as given; no null check is made on gameobj.
	 /// </summary>
	 public EnemyBoss(GameObject gameobj, Vector3 startPos)
	 {
			this.gameobj = gameobj;
			this.startPos = startPos;
	 }//end EnemyBoss

	 /// <summary>
	 /// Gives a boss with no GameObject and a start position at the origin.
	 /// </summary>
	 public EnemyBoss()
	 {
			gameobj = null;
			startPos = new Vector3(0,0,0);
	 }//end EnemyBoss (overloaded)
	 //This class defines the base of the Fist class
	 public class Fist : EnemyBoss
	 {
			//min = Min resting place for the fist. max = Max of how far the fist can travel
			public float min = 0;
			public float max = 0;

			public bool moveHorizontal = true;
			//Determines if something has been hit by the fist. allows fist to travelf
			//downward to touch the ground as well
			public bool hit = false;
			//Times to rewind the fist before going downward. Needed because there are two different target
			//Vector Line. The left fist Vector line attaches to the right side of the object, while the
			//Right Fist Vector line attaches to the left side of the object.
			public bool rewind = false;


			/// <summary>
			/// Unlike the full constructor's callers, this default leaves moveHorizontal true.
			/// </summary>
			public Fist()
			{
				 min = 0;
				 max = 0;
				 moveHorizontal = true;
				 hit = false;
				 rewind = false;
			}

			/// <summary>
			/// gameobj and startPos are stored by the EnemyBoss base constructor.
			/// </summary>
			public Fist(GameObject gameobj, Vector3 startPos, float min, float max, bool moveHorizontal, bool hit, bool rewind) : base(gameobj, startPos)
			{
				 this.min = min;
				 this.max = max;
				 this.moveHorizontal = moveHorizontal;
				 this.hit = hit;
				 this.rewind = rewind;
			}
	 }//end EnemyBoss.Fist

	 public class RockBoss : EnemyBoss
	 {
			public EnemyBoss boss;

			//Left Hand Fist
			public EnemyBoss.Fist leftFist;
			//Right Hand Fist
			public EnemyBoss.Fist rightFist;

			/// <summary>
			/// Leaves leftFist, rightFist and the base gameobj null.
			/// </summary>
			public RockBoss()
			{
			}

			//Overloaded method. Normal method allows for customization of starting position for each fist.
			//This method simply takes the bosses starting position and places it on each fist.
			public RockBoss(GameObject boss, Vector3 startPos, GameObject leftFist, GameObject rightFist) : base(boss, startPos)
			{
				 // boss, leftFist and rightFist must not be null. Each fist starts at its own
				 // current position, not the boss startPos. Its range is its x plus or minus 30: a
				 // fist at x = 10 gets min -20 and max 40. All three flags start false.
				 this.leftFist = new Fist(leftFist, leftFist.gameObject.transform.position, 
								 leftFist.gameObject.transform.position.x - 30, leftFist.gameObject.transform.position.x + 30, 
								 false, false, false);

				 this.rightFist = new Fist(rightFist, rightFist.gameObject.transform.position, 
								 rightFist.gameObject.transform.position.x - 30, rightFist.gameObject.transform.position.x + 30, 
								 false, false, false);


				 Debug.Log("RockBoss Created: " + "\nBoss: " + boss.name + "\nBoss StartPos: " + this.startPos + 
						"\nLeft Fist: " + this.leftFist.gameobj.name + "\nStartPos: " + this.leftFist.startPos + 
						"\nRight Fist: " + this.rightFist.gameobj + "\nLeft Fist: " + this.rightFist.startPos);
			}//end EnemyBoss.RockBoss
	 }//end EnemyBoss.RockBoss
}//end class EnemyBoss
