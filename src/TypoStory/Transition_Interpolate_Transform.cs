using System;
using System.Collections;
using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Interpole la transformation locale d'un objet, trame par trame
	/// </summary>
	public static class Transition_Interpolate_Transform
	{
		[Serializable]
		public struct Properties
		{
			public float duration;
		}

		/// <summary>
		/// Moves the transform, under parent, from its current local pose to the given one over the
		/// duration, ending exactly on it.
		/// </summary>
		public static IEnumerator DoTransition(Transform transform, Vector3 position, float rotationZ, Vector3 scale, Transform parent, Properties properties)
		{
			transform.SetParent(parent);
			Vector3 startPosition = transform.localPosition;
			Quaternion startRotation = transform.localRotation;
			Quaternion rotation = Quaternion.Euler(0, 0, rotationZ);
			Vector3 startScale = transform.localScale;

			for(float time = 0; time < properties.duration; time += Time.deltaTime)
			{
				float t = time / properties.duration;
				transform.localPosition = Vector3.Lerp(startPosition, position, t);
				transform.localRotation = Quaternion.Slerp(startRotation, rotation, t);
				transform.localScale = Vector3.Lerp(startScale, scale, t);
				yield return null;
			}

			transform.localPosition = position;
			transform.localRotation = rotation;
			transform.localScale = scale;
		}
	}
}
