/*
 * Builds a horizontal chapter progress bar by cloning template line, dim-star and lit-star images
 * under parentContainer and moving each clone along x in steps of 49 from the template's position.
 * Even and odd chapter sizes use different layouts. An even count keeps the template line at the
 * center and puts stars at half-steps. An odd count keeps the template star at the center as the
 * middle level. A star is lit once the current index reaches its 1-based position counted from the
 * left.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelProgressSetter : MonoBehaviour
{
    [SerializeField] public Image starOnImage;
    [SerializeField] public Image starOffImage;
    [SerializeField] public Image lineImage;
    [SerializeField] private GameObject parentContainer;

    public void UpdateLevelInfo(int curIndexInChapter, int totalLevelsInChapter)
    {
        // Even case, e.g. 4 levels: lines at ±49 and dim stars at 25.5, 74.5, -23.5 and -72.5. The
        // right stars are positions 3 and 4 and the left ones 2 and 1, so index 3 lights the stars
        // at 25.5, -23.5 and -72.5.
        if (totalLevelsInChapter % 2 == 0)
        {
            lineImage.gameObject.SetActive(true);
            starOffImage.gameObject.SetActive(false);
            starOnImage.gameObject.SetActive(false);
            for (var i = 1; i < totalLevelsInChapter / 2; ++i)
            {
                CreateLine(49 * i);
                CreateLine(-49 * i);
            }

            for (var i = 1; i < totalLevelsInChapter / 2 + 1; ++i)
            {
                CreateStarOffImage(49 * (i - 1) + 25.5f);
                CreateStarOffImage(-49 * (i - 1) - 23.5f);
                if (IsCreateStarOnImage(curIndexInChapter, i + totalLevelsInChapter / 2))
                {
                    CreateStarOnImage(49 * (i - 1) + 25.5f);
                }
                if (IsCreateStarOnImage(curIndexInChapter, totalLevelsInChapter / 2 - i + 1))
                {
                    CreateStarOnImage(-49 * (i - 1) - 23.5f);
                }
            }
        }
        else
        {
            // Odd case, e.g. 5 levels: the middle position is 3 and the centered template star is
            // lit from index 3. Stars at ±49 and ±98 are positions 4, 5 on the right and 2, 1 on
            // the left, with lines at ±23.5 and ±72.5.
            starOffImage.gameObject.SetActive(true);
            starOnImage.gameObject.SetActive(curIndexInChapter >= (totalLevelsInChapter + 1) / 2);
            lineImage.gameObject.SetActive(false);
            for (var i = 1; i < (totalLevelsInChapter + 1) / 2; ++i)
            {
                CreateLine(49 * (i - 1) + 23.5f);
                CreateLine(-49 * (i - 1) - 23.5f);
                CreateStarOffImage(49 * i);
                CreateStarOffImage(-49 * i);
                if (IsCreateStarOnImage(curIndexInChapter, i + (totalLevelsInChapter + 1) / 2))
                {
                    CreateStarOnImage(49 * i);
                }
                if (IsCreateStarOnImage(curIndexInChapter, (totalLevelsInChapter + 1) / 2 - i))
                {
                    CreateStarOnImage(-49 * i);
                }
            }
        }
    }

    /// <summary>
    /// True when the index is at or past the star's 1-based position, so index 0 lights no star.
    /// </summary>
    bool IsCreateStarOnImage(int curIndexInChapter, int drawIndex)
    {
        return curIndexInChapter >= drawIndex;
    }

    /// <summary>
    /// Each clone is offset from the template's own anchored x. It must be activated because the
    /// even/odd branch may have hidden the template, and the clone copies that state.
    /// </summary>
    void CreateLine(float positionX)
    {
        var imageCrated = Instantiate(lineImage, parentContainer.transform);
        imageCrated.rectTransform.anchoredPosition = new Vector2(imageCrated.rectTransform.anchoredPosition.x + positionX, imageCrated.rectTransform.anchoredPosition.y);
        imageCrated.gameObject.SetActive(true);
    }

    void CreateStarOffImage(float positionX)
    {
        var imageCrated = Instantiate(starOffImage, parentContainer.transform);
        imageCrated.rectTransform.anchoredPosition = new Vector2(imageCrated.rectTransform.anchoredPosition.x + positionX, imageCrated.rectTransform.anchoredPosition.y);
        imageCrated.gameObject.SetActive(true);
    }

    void CreateStarOnImage(float positionX)
    {
        var imageCrated = Instantiate(starOnImage, parentContainer.transform);
        imageCrated.rectTransform.anchoredPosition = new Vector2(imageCrated.rectTransform.anchoredPosition.x + positionX, imageCrated.rectTransform.anchoredPosition.y);
        imageCrated.gameObject.SetActive(true);
    }

}
