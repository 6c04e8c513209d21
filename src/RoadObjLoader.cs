/*
 * On start, shuffles ObjectList and instantiates its first prefab as an unrotated child of this
 * object; an empty list spawns nothing.
 */
using UnityEngine;

public class RoadObjLoader : MonoBehaviour {
	public GameObject[] ObjectList;
	// Use this for initialization
	void Start () {
		Utils.Shuffle<GameObject>(ref ObjectList);
		if(ObjectList.Length > 0){
			GameObject prefab = ObjectList[0];
			GameObject GO = Instantiate(prefab) as GameObject;
			GO.transform.localRotation = Quaternion.identity;
			GO.transform.SetParent(transform, false);	
		}
	}
}
