/*
 * On Start, with one-in-two odds (the integer Range(1, 3) yields 1 or 2), spawns a random prefab
 * from ObjectList as a child. It then grows this object's own y scale by a random amount between
 * minHeight and maxHeight, which also stretches that child.
 */
using System;
using UnityEngine;

public class WorldPrefabLoader : MonoBehaviour
{
	public GameObject[] ObjectList;
	public float minHeight;
	public float maxHeight;
	// Use this for initialization
	void Start ()
	{
		int randomNum = UnityEngine.Random.Range (1, 3);
		Utils.Shuffle<GameObject> (ref ObjectList);
		if (ObjectList.Length > 0 && randomNum==1) {
			GameObject prefab = ObjectList [0];
			GameObject go = (GameObject)Instantiate (prefab);

			go.transform.localRotation = Quaternion.identity;
			go.transform.SetParent (transform, false);
			float extraHeight = UnityEngine.Random.Range (minHeight, maxHeight);
			transform.localScale += new Vector3(0,extraHeight,0);
			}
	}
}
