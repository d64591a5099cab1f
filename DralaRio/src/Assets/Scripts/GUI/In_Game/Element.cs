 /*
  * Holds the Transforms and angle state for a ring-shaped GUI element: a main inner piece placed
  * on a circle, slot pieces spaced evenly around it, and decorative pieces that spin at fixed
  * rates. The constructor allocates every ElementVariables array, seeding random start angles for
  * the spinning parts. The caller must fill the Transform arrays (slotElement, slotElementSmall,
  * innerElementSmall) before calling the Rotate methods each frame. RotateSlotElements reads
  * innerElement's position, so it should run after RotateMainElements.
  */
 using UnityEngine;

public class Element {
	
	
	// Inventory Item Graphic + Counter Text
	public Transform[] graphicElement;
	public TextMesh[] _textElement;	
	public Transform textElement;
	
	
	// GUI Element
	public  Transform innerElement;
	public  Transform outerElement;
	public  Transform[] innerElementSmall = new Transform[2];
	
	// GUI Variables (Main, Inner, Outer)
	public ElementVariables[] mainVariables;
	public ElementVariables[] innerVariables;
	public ElementVariables[] outerVariables;
	
	// GUI Slot
	public Transform[] slotElement = new Transform[0];
	public Transform[] slotElementSmall = new Transform[0];
	public int slots;
	public ElementVariables[] slotVariables;
	public ElementVariables[] slotSmallVariables;
	
	public Element(int elements, int slots, Transform innerElement, Transform outerElement,
		Transform innerElementSmall, Transform slotElement, float distance){
		
		this.slots = slots;
		this.innerElement = innerElement;
		this.outerElement = outerElement;
		
		// Both slot arrays start out full of nulls and are sized by slots.
		this.slotElement = new Transform[slots];
		this.slotElementSmall = new Transform[slots];
		
		CreateMainElementVariables(elements, distance);
		
		CreateInnerElementVariables();
		CreateOuterElementVariables();
		
		CreateSlotElementVariables();
		CreateSlotSmallElementVariables();
		
		// Create Inventory Item Graphic Objects
			CreateInventoryElement();

	}
	
	//////////////////////////
	// Create GUI Variables //
	//////////////////////////
	
	void CreateMainElementVariables(int index, float distance){
		
		mainVariables = new ElementVariables[index];
		for (int i = 0; i < index; i++) {
			
			mainVariables[i] = new ElementVariables(0f, 0f, 0f);
			// An angle of -90 puts the inner element exactly at the base point; see
			// RotateMainElements.
			mainVariables[i].angle = distance - 90;
			mainVariables[i].distance = distance;
		}
	}
	
	// Rotates the Main Buttons
	public void RotateMainElements(int elements, Vector3 position, float radius, float angle, float distance){
		
		// Every pass writes the same innerElement with the same radius and angle, so the result
		// matches a single pass; elements must not exceed mainVariables.Length.
		for (int i = 0; i < elements; i++) {
			mainVariables[i].radius = radius;
			mainVariables[i].angle = angle;
			
			float coordX = mainVariables[i].radius * Mathf.Cos( mainVariables[i].angle * Mathf.Deg2Rad );
			float coordY = mainVariables[i].radius * Mathf.Sin( mainVariables[i].angle * Mathf.Deg2Rad );
				
			// Adding radius to y makes the circle rest on the base point: at -90 degrees, coordY
			// is -radius and the element lands at position.y.
			innerElement.position = new Vector3(position.x + coordX, position.y + mainVariables[i].radius + coordY, position.z + 1);
		}
	}
	
	void CreateInnerElementVariables(){
		
		innerVariables = new ElementVariables[2];

		float direction;
		for (int i = 0; i < 2; i++) {
		  
			if(i == 1)
					direction = 1;
			else	
					direction = -1;
				
			// The two small rings start a quarter turn apart plus up to 45 degrees of random
			// jitter, and spin at 50 degrees per second in opposite directions.
			innerVariables[i] = new ElementVariables(0f, (i * 90) + Random.Range(0f, 45f), 50f * direction);

		}
	}
	
	public void RotateInnerElements(){
		for (int i = 0; i < 2; i++) {
			innerVariables[i].angle += innerVariables[i].velocity * Time.deltaTime;
			// Only the x angle changes; the fixed -90, -90 keeps the ring's spin axis constant.
			innerElementSmall[i].eulerAngles = new Vector3(innerVariables[i].angle, -90, -90);
		}
	}
	
	void CreateSlotElementVariables(){
		
		slotVariables = new ElementVariables[slots];
		for (int i = 0; i < slots; i++) {
			
			slotVariables[i] = new ElementVariables(0f, 0f, 0f);
			// Angular spacing between slots; 4 slots give 90 degrees.
			slotVariables[i].distance = 360f / slots;
		}
	}
	
	// Rotates the Sub Buttons Based on 0 0 0  = X Y Z
	public void RotateSlotElements(float radius){
		
		for (int i = 0; i < slots; i++) {
			
			slotVariables[i].radius = radius;
			// Slot 0 sits straight up and later slots step clockwise; with 4 slots and radius 2,
			// slot 1 is at 0 degrees, 2 units to the right.
			slotVariables[i].angle = 90 + (i * -slotVariables[i].distance);
				
			float coordX = radius * Mathf.Cos( slotVariables[i].angle * Mathf.Deg2Rad );
			float coordY = radius * Mathf.Sin( slotVariables[i].angle * Mathf.Deg2Rad );
				
			Vector3 aPos = new Vector3(innerElement.position.x, innerElement.position.y, innerElement.position.z);
			// z is fixed at 1 instead of following innerElement.
			slotElement[i].transform.position = new Vector3(aPos.x + coordX, aPos.y + coordY, 1);
		}	
		
	}
	
	void CreateSlotSmallElementVariables(){
		
		slotSmallVariables = new ElementVariables[slots];
		for (int i = 0; i < slots; i++) {
			
			// The integer Random.Range overload gives a start angle from 0 to 359.
			slotSmallVariables[i] = new ElementVariables(0f, Random.Range(0, 360), 50f);
		}
	}

	public void SlotElementSmallPosition(){
		
		for (int i = 0; i < slots; i++) {
			
			slotSmallVariables[i].angle += slotSmallVariables[i].velocity * Time.deltaTime;
			// Each small slot follows its slot's current position, so this must run after
			// RotateSlotElements to avoid lagging one frame.
			slotElementSmall[i].position = slotElement[i].position;
			slotElementSmall[i].eulerAngles = new Vector3(slotSmallVariables[i].angle, -90, -90);
		}
	}
	
	void CreateOuterElementVariables(){
		
		outerVariables = new ElementVariables[1];
		// The integer Random.Range gives 0 to 269; the ring spins at 25 degrees per second.
		outerVariables[0] = new ElementVariables(0f, Random.Range(0, 270), 25f);
		
	
	}
	
	public void RotateOuterElement(){
		
			outerVariables[0].angle += outerVariables[0].velocity * Time.deltaTime;
			outerElement.eulerAngles = new Vector3(outerVariables[0].angle, - 90, -90);
		
	}
	
	public void CreateInventoryElement(){
		graphicElement = new Transform[5];
		_textElement = new TextMesh[5];
	}
}

// Variable class for the Element Class
public class ElementVariables{
	
	public float radius;
	public float angle;
	public float velocity;
	public float distance;

	public ElementVariables(float radius, float angle, float velocity){
		
		this.radius = radius;
		this.angle = angle;
		this.velocity = velocity;
		this.distance = 0f;
	}
	
	public ElementVariables(){
		this.radius = 0f;
		this.angle = 0f;
		this.velocity = 0f;
		this.distance = 0f;
	}
}
