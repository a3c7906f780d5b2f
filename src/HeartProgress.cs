/*
 * Displays a count as a row of hearts, full below the count and dimmed at 0.4 above it; InitCount
 * sets the row directly.
 */
using UnityEngine;

public class HeartProgress : MonoBehaviour
{
	[SerializeField] private Heart[] hearts;

	private int count;

	public void InitCount(int value)
	{
		this.count = value;

		for (int i = 0; i < hearts.Length; ++i)
		{
			if (i < this.count)
			{
				hearts[i].Reset(1);
			}
			else
			{
				hearts[i].Reset(0.4f);
			}
		}
	}

	public void UpdateCount(int value)
	{
		if (this.count != value)
		{
			var lastCount = this.count;
			this.count = value;

			for (int i = 0; i < hearts.Length; ++i)
			{
				if (i < lastCount)
				{
					if (i < count)
					{
						hearts[i].Reset(1);
					}
					else
					{
						// Only a heart that was filled under the old count and lies past the new
						// one breaks; going from 3 to 1 breaks hearts 1 and 2.
						hearts[i].Break();
					}
				}
				else
				{
					if (i < count)
					{
						hearts[i].Reset(1);
					}
					else
					{
						hearts[i].Reset(0.4f);
					}
				}
			}
		}
	}
}
