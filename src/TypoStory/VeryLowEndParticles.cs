using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Baisse le niveau de particules pour les appareils en mode "Low End", ex: ipad 1er génération
	/// </summary>
	[AddComponentMenu("TypoStory/VeryLowEndParticles")]
	public class VeryLowEndParticles : MonoBehaviour 
	{
		bool once = false;
		float emissionReductionFactor = 0.5f;

		void OnEnable()
		{
			// Activation du flag si l'objet a déjà été manipulé
			if(once)
				return;

			// Applied at most once per instance, so toggling the object does not halve the rate
			// again.
			if(selsavio.Quality.VeryLowEnd)
			{
				once = true;

				ParticleSystem p = GetComponent<ParticleSystem>();
				ParticleSystem.EmissionModule e = p.emission;
				ParticleSystem.MinMaxCurve c = e.rate;

				// Every rate form is halved, for example a constant rate of 20 becomes 10.
				c.constantMin *= emissionReductionFactor;
				c.constantMax *= emissionReductionFactor;
				c.curveScalar *= emissionReductionFactor;

				// The curve is a copy, so it has to be assigned back for the change to reach the
				// particle system.
				e.rate = c;
			}
		}
	}
}
