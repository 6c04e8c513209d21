/*
 * Checks the helper code the game's jobs rest on: the random, rounding, rectangle and string
 * helpers in Utils, the hierarchy walkers, JoinableGroup and the StoreTransform save and load
 * extensions. The hierarchy, coroutine and transform tests start the scene first and then drive
 * Host frames, so destruction and waiting happen on real ticks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The helpers the jobs rest on: Utils, JoinableGroup and StoreTransform.</summary>
public class HelperTests
{
	[Fact]
	public void RandomHelpersPickByWeightAndShuffleInPlace()
	{
		Play.Start();
		// With weights {0, 3, 0}, only index 1 has any weight, so all 50 draws must pick it.
		Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(1, Utils.WeightedRandom(new[] { 0, 3, 0 })));
		// When every weight is zero, the result is index 0.
		Assert.Equal(0, Utils.WeightedRandom(new List<int> { 0, 0 }));
		int[] numbers = Enumerable.Range(0, 20).ToArray();
		Utils.Shuffle(ref numbers);
		// A shuffle can return the original order with a chance of 1 in 20!, which this assert
		// accepts failing on.
		Assert.NotEqual(Enumerable.Range(0, 20), numbers);
		Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
	}

	[Fact]
	public void QuantizeRoundsTiesDownAndIntersectNeedsOverlap()
	{
		// With a step of 4: 13 goes to 12; 14 is a tie and goes down to 12; 15 goes to 16.
		Assert.Equal(new[] { 12, 12, 16 }, new[] { 13, 14, 15 }.Select(v => Utils.Quantize(v, 4)));
		Assert.True(Utils.Intersect(new Rect(0, 0, 2, 2), new Rect(1, 1, 2, 2)));
		// Rectangles that only touch along x = 2 do not count as overlapping.
		Assert.False(Utils.Intersect(new Rect(0, 0, 2, 2), new Rect(2, 0, 2, 2)));
	}

	[Fact]
	public void StringHelpersTrimLineEndsAndReplaceTheFirstOnly()
	{
		Assert.Equal("a", Utils.PruneLineEnds("a\r\n\n"));
		Assert.Equal("x-b-a", Utils.ReplaceFirst("a-b-a", "a", "x"));
		Assert.Equal("a-b", Utils.ReplaceFirst("a-b", "c", "x"));
	}

	[Fact]
	public void HierarchyHelpersHideSetLayerMaterialAndRemoveChildren()
	{
		Play.Start();
		GameObject root = new GameObject("Root");
		// A match is hidden but its own children are left alone, so inner stays active. The match
		// under Other, a child with a different name, is still found.
		GameObject hidden = Child("Hint", root), inner = Child("Hint", hidden), other = Child("Other", root), deep = Child("Hint", other);
		deep.AddComponent<Text>();
		Utils.HideChildrenByName(root, "Hint");
		Assert.False(hidden.activeSelf);
		Assert.True(inner.activeSelf);
		Assert.False(deep.activeSelf);

		Utils.SetLayer(root, 5);
		Assert.Equal(5, deep.layer);
		Material material = new Material();
		Utils.SetUIMaterial(root, material);
		Assert.Same(material, deep.GetComponent<Text>().material);

		Utils.RemoveChildren(root);
		// Removal takes effect on the next frame, so one frame is run before the count is checked.
		Play.Frames(1);
		Assert.Equal(0, root.transform.childCount);
	}

	[Fact]
	public void JoinEndsOnceTheGroupsRoutinesHaveWaited()
	{
		Play.Start();
		MonoBehaviour host = new GameObject("Host").AddComponent<Runner>();
		bool joined = false;
		IEnumerator Wait(float seconds) { yield return new WaitForSeconds(seconds); }
		IEnumerator JoinThen(JoinableGroup group) { yield return host.StartCoroutine(group.Join()); joined = true; }
		host.StartCoroutine(JoinThen(JoinableGroup.With(host, Wait(0.1f), Wait(0.3f))));
		// At 16.7 ms a frame, 15 frames are about 0.25 s, before the longer 0.3 s wait ends. The
		// 10 frames after that bring the total to about 0.42 s.
		Play.Frames(15);
		Assert.False(joined);
		Play.Frames(10);
		Assert.True(joined);
		// Joining an empty group ends at once.
		Assert.False(new JoinableGroup().Join().MoveNext());
	}

	[Fact]
	public void TransformsAreSavedAndLoadedLocallyAndInTheWorld()
	{
		Play.Start();
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(10, 0, 0);
		Transform child = Child("Child", parent).transform;
		child.localPosition = new Vector3(1, 2, 3);
		child.localScale = new Vector3(2, 2, 2);
		StoreTransform local = child.SaveLocal(), world = child.SaveWorld();
		// The world x is the parent's 10 plus the local 1, which gives 11.
		Assert.Equal(11f, world.position.x);

		child.localPosition = Vector3.zero;
		child.localScale = Vector3.one;
		child.LoadLocal(local);
		Assert.Equal(1f, child.localPosition.x);
		Assert.Equal(2f, child.localScale.x);
		child.localPosition = Vector3.zero;
		child.LoadWorld(world);
		Assert.Equal(11f, child.position.x);
	}

	class Runner : MonoBehaviour { }

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
