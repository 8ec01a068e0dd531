/*
 * Moves the object each frame by two sine sums around its starting local position, with x driven
 * by an accumulated timer and y by a fifth of it.
 */
using UnityEngine;

public class WiggleEffect : MonoBehaviour {

	public float Freq;
	public float Amp;
	public float Octaves;
	public float AmpMult;
	public bool IsRandom;

	float TimeFactor;
	Vector3 Position;

	void Start () {
		Position = transform.localPosition;
		// Only the first sine's frequency is scaled by this factor; a random pick gives 0.7 to
		// 0.9.
		TimeFactor = (IsRandom ? Random.Range(0.7f,0.9f) : 1);
	}

	float Timer;
	void Update ()
	{
	
		Timer += Time.deltaTime;
		float x = Wiggle (Freq, Amp, Octaves, AmpMult, Timer);
		float y = Wiggle (Freq, Amp, Octaves, AmpMult, Timer / 5);
		
		transform.localPosition = Position + new Vector3 (x, y, 0);
	}


	float Wiggle(float freq, float amp, float octaves = 1, float ampMult = 0.5f, float? time = null) {	
		float realtime = time ?? (float) Time.time;
		// The second sine uses octaves as its frequency and ampMult as its amplitude.
		return amp * Mathf.Sin(2 * Mathf.PI * freq * realtime * TimeFactor) + ampMult * Mathf.Sin(2 * Mathf.PI * octaves * realtime);
	}

}
