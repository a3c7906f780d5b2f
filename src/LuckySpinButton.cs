/*
 * Spins the wheel each frame at the remaining duration times 200 degrees per second, so it slows
 * from 1000 to 0 over 5 seconds. With loop set, the duration resets to 5 and the spin starts
 * again; otherwise the wheel stops for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckySpinButton : MonoBehaviour
{
	[SerializeField] protected Image wheel;

	private bool isStopped = false;

	private bool isLoop = false;

	private float duration = 5f;

	private void Update()
	{
		if (isStopped)
		{
			return;
		}
		this.duration -= Time.deltaTime;
		if (duration <= 0f && !isStopped)
		{
			if (isLoop)
			{
				this.duration = 5f;
			}
			else
			{
				Stop();
			}
		}
		this.SpinUpdate(this.duration * 200f);
	}

	private void SpinUpdate(float speed)
	{
		if (speed <= 0f)
		{
			return;
		}
		var curAngle = wheel.transform.rotation.eulerAngles;
		var angle = speed * Time.deltaTime;

		curAngle.z += angle;
		if (curAngle.z > 360)
		{
			curAngle.z -= 360;
		}
		else if (curAngle.z < 360)
		{
			curAngle.z += 360;
		}
		wheel.transform.eulerAngles = curAngle;
	}

	public void Stop()
	{
		this.isStopped = true;
	}

	public void SetLoop(bool isLoop)
	{
		this.isLoop = isLoop;
	}
}
