/*
 * Keeps the child bodies tagged Ragdoll inert until EnableRagdoll turns on their colliders and
 * gravity and launches them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrashTestDummyController : MonoBehaviour
{
	public List<GameObject> Children;
	public GameObject Collider;

	// Use this for initialization
	void Start ()
	{
		//find all the children
		Transform[] allChildren = GetComponentsInChildren<Transform> ();

		//add child objects to list
		foreach (Transform child in allChildren) {
			//make sure object has the tag Ragdoll 
			if (child.CompareTag ("Ragdoll")) {
				// Entries are appended, so the list must not be null, and anything already placed
				// in it in the inspector is kept.
				Children.Add (child.gameObject);
				child.gameObject.GetComponent<Collider> ().enabled = false;
				child.gameObject.GetComponent<Rigidbody> ().useGravity = false;
			}
		}
	}

	void Update ()
	{
		
	}
	public void EnableRagdoll ()
	{
		GameObject child;
		for (int i = 0; i < Children.Count; i++) {
			child = Children [i];
			child.gameObject.GetComponent<Collider> ().enabled = true;
			child.gameObject.GetComponent<Rigidbody> ().useGravity = true;
			// This stops the limbs from colliding with the assigned Collider object, which must
			// have a Collider component.
			Physics.IgnoreCollision (Collider.GetComponent<Collider> (), child.gameObject.GetComponent<Collider> ());
			//add force 
			float x = Random.Range(0, 20);
			float y = Random.Range(0, 20);
			float z = Random.Range(0, 20);
			// With integer bounds Random.Range returns 0 to 19, so each force component ranges
			// from 0 to 950, with none along x.
			child.gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, y, z) * 50);


		}
	}

}
