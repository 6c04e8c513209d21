/*
 * Static helpers: rectangle overlap, weighted and spread-out randomness, rounding to a step,
 * in-place shuffles, list helpers, hierarchy operations on descendants, line-end trimming, single
 * replacement and a delayed SetActive coroutine. Randomness comes from UnityEngine.Random, so it
 * shares that global generator's state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Utils {

	/// <summary>
	/// Comparisons are strict on both axes, so rectangles that only share an edge (a.xMax == b.x)
	/// do not count as intersecting.
	/// </summary>
	public static bool Intersect(Rect a, Rect b) {
		bool aLeftOfB = a.x < b.xMax;
		bool aRightOfB = a.xMax > b.x;
		bool aAboveB = a.y < b.yMax;
		bool aBelowB = a.yMax > b.y;
	
		return aLeftOfB && aRightOfB && aAboveB && aBelowB;
	}

	public static int WeightedRandom(List<int> weights) {
		return WeightedRandom(weights.ToArray());
	}

	/// <summary>
	/// One draw in [0, total) is mapped onto consecutive spans, one per weight. With weights {2, 0,
	/// 3} the total is 5: draws 0–1 return 0, draws 2–4 return 2, and the zero weight is never
	/// picked. An empty array or a zero total falls through and returns 0.
	/// </summary>
	public static int WeightedRandom(int[] weights) {
		int total = 0;
		int weightIndex;

		for (weightIndex = 0; weightIndex < weights.Length; weightIndex ++) {
			total += weights[weightIndex];
		}

		int choice = Random.Range(0, total);
	
		int val = 0;

		for (int i = 0; i < weights.Length; i++) {
			int length = weights[i];

			if (choice >= val && choice < val + length) {
				return i;
			}

			val += length;
		}

		return 0;
	}

	/// <summary>
	/// Draws from mean ± mean·deviation, with deviation clamped to 0–1, so mean 10 and deviation
	/// 0.2 give 8–12. Smoothing above 1 averages that many draws, which pulls results toward the
	/// mean.
	/// </summary>
	public static float SmoothedRandomDeviation(float mean, float deviation, int smoothing = 1) {
		deviation = Mathf.Clamp01(deviation);
		float range = mean * deviation;
	
		if (smoothing > 1) {
			float tot = 0;
		
			for (int i = 0; i < smoothing; i++) {
				tot += Random.Range(mean - range, mean + range);
			}

			return tot / smoothing;
		}

		return Random.Range(mean - range, mean + range);
	}

	/// <summary>
	/// Rounds to the nearest multiple, and exact halves round down because the check is strict.
	/// With quantization 5, 7 gives 5 and 8 gives 10. With quantization 10, 15 gives 10.
	/// </summary>
	public static int Quantize(int value, int quantization) {
		int roundedTo = value / quantization * quantization;
		int diff = value - roundedTo;
	
		return diff > quantization / 2 ? roundedTo + quantization : roundedTo;
	}

	
	/// <summary>
	/// Fisher–Yates shuffle in place: going from the end, each index swaps with a random index at
	/// or below it, because the integer Range excludes its maximum.
	/// </summary>
	public static void Shuffle<T>(ref T[] objects) {
		for (int i = objects.Length - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			
			T tempObject = objects[j];
			objects[j] = objects[i];
			objects[i] = tempObject;
		}
	}
		
	public static void Shuffle<T>(List<T> objects) {
		for (int i = objects.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			
			T tempObject = objects[j];
			objects[j] = objects[i];
			objects[i] = tempObject;
		}
	}

	public static void Swap<T>(this List<T> list, int index_a, int index_b) {
		T tempValue = list[index_a];

		list[index_a] = list[index_b];
		list[index_b] = tempValue;
	}

	public static T RandomEntry<T>(this List<T> list) {
		int i = UnityEngine.Random.Range(0, list.Count);

		return list[i];
	}
	
	public static void RemoveChildren(GameObject go) {
		List<GameObject> children = new List<GameObject>();

		for (int i = 0; i < go.transform.childCount; i++) {
			children.Add(go.transform.GetChild(i).gameObject);
		}

		foreach (GameObject child in children) {
			GameObject.Destroy(child);
		}

		children = null;
	}
		
	/// <summary>
	/// Deactivates descendants whose name equals name exactly, without searching beneath a match.
	/// Non-matching children that have children of their own are searched recursively.
	/// </summary>
	public static void HideChildrenByName(GameObject go, string name) {
		List<GameObject> children = new List<GameObject>();
		
		for (int i = 0; i < go.transform.childCount; i++) {
			Transform child = go.transform.GetChild(i);
			
			if (child.name.Equals(name)) {
				children.Add(child.gameObject);
			} else if (child.childCount > 0){
				HideChildrenByName(child.gameObject, name);
			}
		}
		
		foreach (GameObject child in children) {
			child.SetActive(false);
		}

		children = null;
	}

	public static void SetLayer(GameObject go, int layer) {
		go.layer = layer;

		foreach (Transform child in go.transform) {
			SetLayer (child.gameObject, layer);
		}
	}

	public static Color ChangeAlpha(Color c, float a) {
		return new Color(c.r, c.g, c.b, a);
	}

	public static void SetUIMaterial(GameObject go, Material material) {
		SetUIMaterial(go, material, material);
	}

	public static void SetUIMaterial(GameObject go, Material material, Material textMaterial) {
		Image[] images = go.GetComponentsInChildren<Image>(true);
		RawImage[] rimages = go.GetComponentsInChildren<RawImage>(true);
		Text[] texts = go.GetComponentsInChildren<Text>(true);

		if (images != null && images.Length > 0) {
			foreach (Image img in images)
				img.material = material;
		}

		if (rimages != null && rimages.Length > 0) {
			foreach (RawImage img in rimages)
				img.material = material;
		}

		if (texts != null && texts.Length > 0) {
			foreach (Text txt in texts)
				txt.material = textMaterial;
		}
	}

	/// <summary>
	/// Removes one trailing \n or \r per pass until neither remains, so "a\r\n\n" becomes "a".
	/// </summary>
	public static string PruneLineEnds(string text) {
		while (true) {
			bool didChange = false;

			if (text.EndsWith ("\n")) {
				didChange = true;
			}
			
			if (!didChange && text.EndsWith ("\r")) {
				didChange = true;
			}

			if (didChange) {
				text = text.Substring (0, text.Length - 1);
			} else {
				break;
			}
		}

		return text;
	}

	public static IEnumerator SetActiveAfterDelay(GameObject obj, float delay, bool value) {
		yield return new WaitForSeconds(delay);
		obj.SetActive (value);
	}

	/// <summary>
	/// Only the first match is replaced: ("a-b-a", "a", "x") gives "x-b-a". If there is no match,
	/// the text comes back unchanged.
	/// </summary>
	public static string ReplaceFirst (string text, string search, string replace) {
		int pos = text.IndexOf(search);

		if (pos < 0) {
			return text;
		}

		return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
	}

}
