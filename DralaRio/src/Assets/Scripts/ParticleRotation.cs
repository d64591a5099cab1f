/*
 * Turns this object to face one point of hitPoints, either at once or by slerping at
 * rotationSpeed; pressing P cycles to the next point and wraps after the last.
 */
using UnityEngine;

public class ParticleRotation : MonoBehaviour
{
    public GameObject psObj;

    public Vector3[] hitPoints;
    public int currentHitPoint;

    public bool instantRot = true;
    public float rotationSpeed = 5.0f;

	void Start ()
    {
        psObj = transform.gameObject;
	}

	void Update ()
    {
        // With no points set, nothing happens; currentHitPoint set in the inspector must lie
        // inside the array.
        if(hitPoints.Length < 1)
            return;

         Vector3 relativePos = hitPoints[currentHitPoint] - psObj.transform.position;
         Quaternion newRelativeRotation = Quaternion.LookRotation( relativePos, Vector3.up );

          // Lerp rotation
          if(instantRot) { psObj.transform.rotation = newRelativeRotation; }
          else { psObj.transform.rotation = Quaternion.Slerp( psObj.transform.rotation, newRelativeRotation, Time.deltaTime * rotationSpeed ); }

    if(Input.GetKeyDown(KeyCode.P))
    {
      // Wraps back to the first point after the last one.
      if(currentHitPoint >= hitPoints.Length-1)
        currentHitPoint = 0;

      else
        currentHitPoint++;
    }
	}
}
