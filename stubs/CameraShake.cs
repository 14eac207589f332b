// Stand-in for the camera shake asset: Shake() jitters its object for a short time, then puts it back.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		private const float Duration = 0.3f, Amount = 0.1f;
		private float left;
		private Vector3 rest;

		public void Shake()
		{
			if (left <= 0f)
				rest = transform.localPosition;
			left = Duration;
		}

		private void Update()
		{
			if (left <= 0f)
				return;
			left -= Time.deltaTime;
			transform.localPosition = left > 0f ? rest + new Vector3(Random.Range(-Amount, Amount), Random.Range(-Amount, Amount), 0f) : rest;
		}
	}
}
