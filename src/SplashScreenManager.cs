/*
 * Counts game time and, once it reaches duration, sets the static flag and disables itself.
 */
using UnityEngine;

public class SplashScreenManager : MonoBehaviour {

	public static bool isspalshfinished = false;

	public float duration = 2f;
	private float timer = 0;

	void Update()
	{
		timer += Time.deltaTime;
		if(timer >= duration){
			isspalshfinished = true;
			enabled = false;
		}
	}
}
