/*
 * Pulses the object's scale by sampling a curve over a looping period, and can blink its renderer
 * on and off; both are toggled by private methods reached by message name. Timers add deltaTime
 * divided by timeScale, the unscaled frame time, so the effects run at real speed in slow motion
 * and freeze while timeScale is zero.
 */
using UnityEngine;

public class MUI_effect_Pulse : MonoBehaviour {


	public AnimationCurve scale;
	public float time		= 3;
	public bool startPulsing	= true;

	float currentTime		= 0;
	bool pulse 			= false;
	
	Vector3 localScale;
	bool initialized = false;
	
	
	
	//  blink
	
	bool blink;
	float blinkTime;
	float blinkCurrTime;
	public float blinkFrequency	=0.5f;
	Renderer r;

	void Awake()
	{
		r = GetComponent<Renderer>();
	}	
	void Start()
	{
		// The base scale is captured here, and StopPulse only restores it once initialized is set;
		// before that it would write the default zero vector.
		localScale = transform.localScale;
		initialized = true;
		pulse = startPulsing;
	}
	
	void StopPulse()
	{
		pulse = false;
		currentTime = 0;
		if (initialized)
		{
			transform.localScale = localScale;
		}
	}
	
	void StartPulse()
	{
		pulse = true;
	}

	
	void Update () {
		if (pulse)
		{
			// The curve is sampled over 0 to 1: with time 3, currentTime 1.5 evaluates it at 0.5.
			transform.localScale = localScale * scale.Evaluate(currentTime/time);
			if (Time.timeScale > 0)
				currentTime += Time.deltaTime / Time.timeScale;
				
			// Subtracting rather than resetting keeps the overshoot: 3.02 becomes 0.02.
			if (currentTime > time)
				currentTime -= time;
		}
		if (blink)
		{
			if (Time.timeScale > 0)
				blinkCurrTime += Time.deltaTime / Time.timeScale;
			// Each blinkFrequency seconds toggles the renderer, so a full on-off cycle takes twice
			// that.
			if (blinkCurrTime >= blinkFrequency)
			{
				blinkCurrTime -= blinkFrequency;
				if (r)
				{
					r.enabled = !r.enabled;
				}
				
			}
				
			// A blinkTime of 0 means blink indefinitely. The countdown uses scaled deltaTime,
			// unlike the toggle timer, so a timed blink does not end while the game is paused.
			if (blinkTime > 0)
			{
				blinkTime -= Time.deltaTime;
				if (blinkTime <= 0)
				{
					StopBlink();
				}
			}
		}
	}
	
	
	void StartBlink()
	{
		blink	=true;
		blinkTime	=0;
		blinkCurrTime =0;
	}
	void StopBlink()
	{
		blink	=false;
		blinkTime	=0;
		blinkCurrTime =0;
		if (r)
		{
			r.enabled = true;
		}
	}
	void StartBlinkTime(float time)
	{
		blink	=true;
		blinkTime	=time;
		blinkCurrTime =0;
	}
}
