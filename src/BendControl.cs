/*
 * Drives the global shader bend used by every bent material. Start publishes the initial horizon,
 * fog and colour values and picks the first bend target. While the player's speed is above zero,
 * each Update nudges the three bend values toward their targets. When all three have arrived, a
 * two-second coroutine picks new targets. OnDisable turns the bend keyword off and zeroes the bend
 * globals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Rendering;

public class BendControl : MonoBehaviour
{
	public Gradient GameGradientColor;
	public Color GameColor;
	public Color FogColor;
	public float FogStart;
	public float FogEnd;
	/// <summary>
	/// Must hold at least one entry, since GetNewBend reads index 0.
	/// </summary>
	public BendControl.BendController[] BendAnimation;
	public float horizonOffset;
	public float horizontalOffset;
	public Transform player;
	private GameObject playerController;
	public float attenuate = 1f;
	public float spread = 1f;
	bool horizontal = false;
	bool vertical = false;
	Vector2 startPos = new Vector2 (0, 0);
	private float f_vbend_new = 0;
	private float f_hbend_new = 0;
	public float f_vbend;
	public float f_hbend;
	private float f_zbend_new = 0;
	bool b_hbend = false;
	bool b_vbend = false;
	bool b_zbend = false;
	bool newBend = false;
	public float f_zbend = 20f;
	float colortime=0.0f;

	void Start ()
	{
		playerController = GameObject.Find ("Player");
		Shader.EnableKeyword ("BEND_ON");
		// The horizon is taken from the player's z position only once, here in Start.
		Shader.SetGlobalFloat ("_HORIZON", player.position.z + horizonOffset);
		Shader.SetGlobalFloat ("_SPREAD", spread);
		Shader.SetGlobalFloat ("_HORIZONTALOFFSET", horizontalOffset);
		Shader.SetGlobalFloat ("_ATTENUATE", attenuate);
		Shader.SetGlobalColor ("_FOGCOLOR", FogColor);
		Shader.SetGlobalFloat ("_FOGSTART", FogStart);
		Shader.SetGlobalFloat ("_FOGEND", FogEnd);
		Shader.SetGlobalColor ("_GAMECOLOR", GameColor);
		Application.targetFrameRate = 60;

		//Set init bend
		GetNewBend ();

	}

	IEnumerator WaitAndStart (float waitTime)
	{
		newBend = true;
		yield return new WaitForSeconds (waitTime);
		GetNewBend ();
	}

	void GetNewBend ()
	{
		// Utils.Shuffle reorders the array in place, and whichever entry lands at index 0 supplies
		// all three targets.
		Utils.Shuffle(ref BendAnimation);

		f_hbend_new = BendAnimation [0].HorzBend;
		f_vbend_new = BendAnimation [0].VertBend;
		f_zbend_new = BendAnimation [0].zDistBend;

		b_hbend = false;
		b_vbend=false;
		b_zbend=false;
		newBend=false;
	}

	void Update ()
	{
		// The colour advances by 0.0001 per frame, so the gradient takes 10000 frames to cycle,
		// about 167 s at 60 fps.
		colortime+=0.0001f;
		if(colortime>1.0f){
			colortime=0.0f;
		}
		GameColor=GameGradientColor.Evaluate(colortime);
		Shader.SetGlobalColor ("_GAMECOLOR", GameColor);

		// The direction is re-chosen each frame by comparing the current value with its target.
		bool c_vertBend = (f_vbend_new > f_vbend);
		bool c_horzBend = (f_hbend_new > f_hbend);
		bool c_zBend = (f_zbend_new > f_zbend);

		float f_speed = playerController.GetComponent<PlayerController> ().PlayerSpeed;
	
		// A value steps until it passes its target, then stops, overshooting by up to one step. If
		// the value already equals the target, it is stepped down once and is done at once.
		if((!b_vbend)&(f_speed>0)) {
			if (c_vertBend) {

					f_vbend += 0.00001f;
					if (f_vbend > f_vbend_new) {
						b_vbend = true;
					}
			} else {
					f_vbend -= 0.00001f;
					if (f_vbend < f_vbend_new) {
						b_vbend=true;
					}
			}


		}

		if((!b_hbend)&(f_speed>0)) {
			if (c_horzBend) {

					f_hbend += 0.00001f;
					if (f_hbend > f_hbend_new) {
						b_hbend = true;
					}
			} else {

					f_hbend -= 0.00001f;
					if (f_hbend < f_hbend_new) {
						b_hbend=true;
					}

			}
		}

		if((!b_zbend)&(f_speed>0)) {
			if (c_zBend) {

					f_zbend += 0.025f;
					if (f_zbend > f_zbend_new) {
						b_zbend = true;
					}
			} else {

					f_zbend -= 0.025f;
					if (f_zbend < f_zbend_new) {
						b_zbend=true;
					}
				
			}
		}

		// newBend is set inside WaitAndStart before the wait, so this does not start a new
		// coroutine every frame during the two seconds.
		if(b_hbend&b_vbend&b_zbend&!newBend){
			StartCoroutine(WaitAndStart(2f));
		}

		// These overwrite the inspector's horizontalOffset, attenuate and spread from the first
		// frame onward.
		Shader.SetGlobalFloat ("_HORIZONTALOFFSET", f_hbend);
		Shader.SetGlobalFloat ("_ATTENUATE", f_vbend);
		Shader.SetGlobalFloat ("_SPREAD", f_zbend);
	}

	void OnDisable ()
	{
		Shader.DisableKeyword ("BEND_ON");
		Shader.SetGlobalFloat ("_ATTENUATE", 0);
		Shader.SetGlobalFloat ("_SPREAD", 0);
		Shader.SetGlobalFloat ("_HORIZON", 0);
		Shader.SetGlobalColor ("_FOGCOLOR", FogColor);
		Shader.SetGlobalColor ("_GAMECOLOR", GameColor);
	}


	[System.Serializable]
	public struct BendController
	{
		public float HorzBend;
		public float VertBend;
		public float zDistBend;
	}
}
