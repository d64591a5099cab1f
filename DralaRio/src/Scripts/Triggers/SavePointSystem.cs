using UnityEngine;

/*
	Checkpoint controls player's spawn point/fast teleport.
	Located at entrance should be before lifts. If player dies they start at a lift near the start,
	towards the end or end of an area (grapples).
*/

public class SavePointSystem : MonoBehaviour
{
	public Transform[] savePoints;
	
	public bool isActive;
	
	public int i;
	
	void Awake()
	{
		
		
		
	}
	
    void Update()
    {
       
	}
	
	
	void OnGUI()
	{
	}
	
	void ShowSavePointGUI()
	{
	}
	
	void Teleport (GameObject gameobj, int num)
	{
		gameobj.transform.position = savePoints[num].position;
		
		//	Debug log
		 print (savePoints[num].name);
	}
				
}
