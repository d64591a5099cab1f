/*
 * Holds an enemy's event-start flag and current action index, which default to false and 0 unless
 * passed in.
 */
using UnityEngine;

public class EnemyGameplayProperties {

	//-------- Properties
	public	bool	startEvent		=	false;

	public	int		currentAction	=	0;

	public EnemyGameplayProperties()
	{
		startEvent		=	false;
		currentAction	=	0;
	}
	
	public EnemyGameplayProperties(	bool	startEvent,
									int		currentAction
									){
		this.startEvent		=	startEvent;
		this.currentAction	=	currentAction;														
	}
}
