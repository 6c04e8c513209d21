/*
 * Checks its particle system every half second. Once neither it nor its children has live
 * particles, the GameObject is deactivated or destroyed, depending on OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while(true && ps!=null)
		{

			yield return new WaitForSeconds(0.5f);
			if(ps!=null)
				if(!ps.IsAlive(true))
				{
					if(OnlyDeactivate)
						this.gameObject.SetActive(false);
					else
						GameObject.Destroy(this.gameObject);
					break;
				}
		}
			
	}
	
}
