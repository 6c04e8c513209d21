using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay: MonoBehaviour
{
	float deltaTime = 0.0f;


	// Content of the FPS counter
	public Text fpscounter;

	void Update()
	{
		if (fpscounter)
		{
			// Smooths frame time by moving 10% toward each new sample, damping spikes.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;

			// Actually output the information
			fpscounter.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		}

	}

}
