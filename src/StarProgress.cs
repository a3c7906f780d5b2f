/*
 * Maps a line length to a slider value where shorter is better. At or below the three-star length
 * it runs from 0.99 at length 0 down to 0.66. Up to the two-star length it runs from 0.66 to 0.33,
 * then it falls to 0 at twice the two-star length.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarProgress : MonoBehaviour
{
	[SerializeField] private Slider slider;
	[SerializeField] private Text progressText;

	private int threeStarLen;
	private int twoStarLen;

	public void SetTargetLength(int star2Len, int star3Len)
	{
		this.threeStarLen = star3Len;
		this.twoStarLen = star2Len;
	}

	public void UpdateLineLength(int length)
	{
		var value = 1f;
		if (length <= threeStarLen)
		{
			value = 0.66f + 0.33f * (threeStarLen - length) / threeStarLen;
		}
		else if (length <= twoStarLen)
		{
			value = 0.33f + 0.33f * (twoStarLen - length) / (twoStarLen - threeStarLen);
		}
		else
		{
			value = length < 2 * twoStarLen ? 0.33f * (2 * twoStarLen - length) / twoStarLen : 0f;
		}
		this.progressText.text = string.Format("{0:P0}", value);
		this.slider.value = value;
	}
}
