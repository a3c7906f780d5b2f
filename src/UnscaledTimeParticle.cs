/*
 * Advances the particle system by unscaled time whenever the time scale is nearly zero.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{	
	[SerializeField] public ParticleSystem particleSystem;
	
	private void Update () 
	{
		if(Time.timeScale < 0.01f)
		{
			particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
