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
	
	/// <summary>
	/// index must lie within savePoints or an IndexOutOfRangeException is thrown; only position is
	/// copied, rotation is left unchanged.
	/// </summary>
	void Teleport (GameObject gameobj, int index)
	{
		gameobj.transform.position = savePoints[index].position;
		
		//	Debug log
		 print (savePoints[index].name);
	}
				
}
