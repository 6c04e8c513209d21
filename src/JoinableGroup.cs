/*
 * Counts coroutines started through Add, so Join can wait, checking at each end of frame, until
 * all of them have finished. With starts every routine on one MonoBehaviour and returns the group
 * to join.
 */
using System.Collections;
using UnityEngine;

public class JoinableGroup
{
	private int numActive = 0;


	public IEnumerator Add(MonoBehaviour target, IEnumerator routine) {
		numActive++;
		yield return target.StartCoroutine(routine);
		numActive--;
	}

	public IEnumerator Join() {
		while (numActive > 0) {		
			yield return new WaitForEndOfFrame();
		}

		yield break;
	}


	public static JoinableGroup With(MonoBehaviour target, params IEnumerator[] routines) {
		JoinableGroup group = new JoinableGroup();

		foreach (IEnumerator routine in routines) {
			target.StartCoroutine(group.Add(target, routine));
		}

		return group;
	}
}
