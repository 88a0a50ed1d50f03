// Stand-in for iTween (an outside tweening library): only ShakeRotation. It really shakes the target's rotation,
// by up to `amount` degrees on each axis and less as the time runs out, for `time` seconds, then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 amount;
	float time, elapsed;
	Quaternion rest;

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		var running = target.GetComponent<iTween>();
		if (running) running.PutBack();
		var shake = target.AddComponent<iTween>();
		shake.amount = amount;
		shake.time = time;
		shake.rest = target.transform.localRotation;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			PutBack();
			return;
		}
		float left = 1 - elapsed / time;
		transform.localRotation = rest * Quaternion.Euler(Random.Range(-amount.x, amount.x) * left, Random.Range(-amount.y, amount.y) * left, Random.Range(-amount.z, amount.z) * left);
	}

	void PutBack()
	{
		transform.localRotation = rest;
		Destroy(this);
	}
}
