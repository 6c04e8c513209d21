/*
 * Scales two UI bars to the loudness of the audio passing through this object. OnAudioFilterRead
 * runs on the audio thread and leaves a smoothed amplitude in amp. FixedUpdate then multiplies
 * each bar's starting sizeDelta width, captured in Start, by that value.
 */
using UnityEngine;

public class GetVolume : MonoBehaviour {
	public GameObject rightAudio;
	public GameObject leftAudio;
	GameObject player;
	float amp ;
	float[] smooth = new float[2];
	Vector2 leftx;
	Vector2 rightx;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		rightx = rightAudio.transform.GetComponent<RectTransform>().sizeDelta;
		leftx = leftAudio.transform.GetComponent<RectTransform>().sizeDelta;
		for (int i=0; i <2; i++)
			smooth[i]=0;
	}
	
	void FixedUpdate () {
		rightAudio.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(rightx.x *amp, rightx.y);
		leftAudio.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(leftx.x *amp, leftx.y);
	}



	 void OnAudioFilterRead(float[] data, int channels) {
		for (int i = 0; i < data.Length; i += channels) {
			float a = Mathf.Abs (data [i]);
			// Exponential smoothing over the first channel of each frame: a 1.0 sample arriving
			// from silence moves smooth to 0.01, so amp becomes 0.07.
			smooth[0] = 0.01f * a + 0.99f * smooth[1];
			amp = smooth[0]*7;
			smooth[1]=smooth[0];

		}
	 }
                
	
}
