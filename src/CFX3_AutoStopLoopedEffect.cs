/*
 * Counts down effectDuration seconds from each enable, then stops the particle system with its
 * children and disables any CFX3_Demo_Translate on the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	float killtimer = 0;

	void OnEnable()
	{
		killtimer = effectDuration;
	}


	void Update()
	{

		if (killtimer > 0) {
			killtimer -= Time.deltaTime;
			if (killtimer <= 0) {
				particleSystem.Stop (true);
				CFX3_Demo_Translate trans = gameObject.GetComponent<CFX3_Demo_Translate> ();
				if (trans != null) {
					trans.enabled = false;
				}
			}
		}
	}
}
