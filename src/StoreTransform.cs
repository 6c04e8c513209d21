/*
 * Captures a transform's position, rotation and scale in a plain object and writes them back
 * later. SaveLocal and LoadLocal use local space. SaveWorld and LoadWorld use world position and
 * rotation, but both pairs store localScale. A world restore under a differently scaled parent
 * therefore keeps the local scale, not the world size.
 */
using UnityEngine;

public class StoreTransform {

	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale;

	public StoreTransform() {
	}

	public StoreTransform(Vector3 position, Quaternion rotation, Vector3 localScale) {
		this.position = position;
		this.rotation = rotation;
		this.localScale = localScale;
	}

}


public static class TransformSerializationExtension {

	public static StoreTransform SaveLocal (this Transform aTransform) {
		return new StoreTransform (aTransform.localPosition, aTransform.localRotation, aTransform.localScale);
	}
	
	public static StoreTransform SaveWorld(this Transform aTransform) {
		return new StoreTransform (aTransform.position, aTransform.rotation, aTransform.localScale);
	}

	public static void LoadLocal (this Transform aTransform, StoreTransform aData) {
		aTransform.localPosition = aData.position;
		aTransform.localRotation = aData.rotation;
		aTransform.localScale = aData.localScale;
	}
	
	/// <summary>
	/// Position and rotation are set in world space, while scale is applied relative to whatever
	/// parent the transform has now.
	/// </summary>
	public static void LoadWorld (this Transform aTransform, StoreTransform aData) {
		aTransform.position = aData.position;
		aTransform.rotation = aData.rotation;
		aTransform.localScale = aData.localScale;
	}

}
