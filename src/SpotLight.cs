/*
 * Sets up a stage spotlight for an item level and then sweeps it between two angles. SetLight
 * picks the projector sprite, enables extra beams, lowers the lights at higher levels and plays
 * the beam-widening animation. Half a second later it stores the sweep angles, and from then on
 * Update turns the pivot a little further each frame until it reaches the target angle. SetColor
 * tints and fades the beams separately.
 */
using UnityEngine;
using DG.Tweening;

public class SpotLight : MonoBehaviour
{
    /// <summary>
    /// From this level on, one more beam is enabled for each level.
    /// </summary>
    public const int LIGHT_PLUS_LEVEL = 2;

    [SerializeField]
    public GameObject[] beamArray;

    [SerializeField]
    public Sprite[] projectorImages;

    [SerializeField]
    public GameObject projector;

    [SerializeField]
    public RotationPivot rotationPivot;

    float rotationFrom;
    float rotationTo;
    float currentRotation;

    /// <summary>
    /// Degrees per frame, raised by rotationSpeedPlus every frame, so the sweep speeds up and
    /// depends on frame rate rather than elapsed time.
    /// </summary>
    float rotationSpeed = 1.2f;
    float rotationSpeedPlus = 0.1f;

    void Update()
    {
        // Stays idle while from and to are equal (both start at 0) or once the target is reached.
        // The sign of rotationFrom chooses the direction: from -30 to 30 it adds 1.2, 1.3, 1.4 and
        // so on, covering the 60 degrees in exactly 25 frames.
        if (!rotationFrom.Equals(rotationTo) &&
            !rotationTo.Equals(currentRotation))
        {
            if (rotationFrom < 0)
            {
                currentRotation += rotationSpeed;
                if (currentRotation > rotationTo)
                {
                    currentRotation = rotationTo;
                }
            }
            else
            {
                currentRotation -= rotationSpeed;
                if (currentRotation < rotationTo)
                {
                    currentRotation = rotationTo;
                }
            }
            rotationSpeed += rotationSpeedPlus;

            rotationPivot.SetRotation(Quaternion.Euler(0, 0, currentRotation));
        }
    }

    public void SetLight(
        int itemLevel,
        float rotationFrom,
        float rotationTo)
    {
        SetProjector(itemLevel);
        SetBeam(itemLevel);
        rotationPivot.SetRotation(Quaternion.Euler(0, 0, rotationFrom));
        Timer.Schedule(0.5f, () =>
        {
            // Applied after a 0.5-second delay, so the light holds at its start angle until then.
            this.rotationFrom = currentRotation = rotationFrom;
            this.rotationTo = rotationTo;
        }, this);
    }

    void SetBeam(int itemLevel)
    {
        if (itemLevel >= LIGHT_PLUS_LEVEL)
        {
            // Enables beams starting at index 1, level - 1 of them, capped by the array length:
            // level 2 enables beam 1, level 3 enables beams 1 and 2. Beam 0 is left as it is.
            int count = itemLevel - LIGHT_PLUS_LEVEL + 1;
            int counter = 0;
            for (int i = 1; i < beamArray.Length; i++)
            {
                beamArray[i].SetActive(true);
                counter++;
                if (counter >= count)
                {
                    break;
                }
            }
        }

        // move light at y
        if (itemLevel >= 3)
        {
            // Shifts every beam and the pivot down by 0.2 world units; each call at level 3 or
            // above moves them down again.
            foreach (var obj in beamArray)
            {
                MoveLightTransform(obj.transform);
            }
            MoveLightTransform(rotationPivot.transform);
        }

        ShowWithAnim();
    }

    void SetProjector(int itemLevel)
    {
        // Level 1 maps to sprite 0. Levels at or below 0 use the first sprite, and levels beyond
        // the array use the last.
        int index = itemLevel - 1;
        if (itemLevel <= 0)
        {
            index = 0;
        }
        else if (itemLevel > projectorImages.Length)
        {
            index = projectorImages.Length - 1;
        }
        projector.GetComponent<SpriteRenderer>().sprite = projectorImages[index];
    }

    public void SetColor(int currentLevel, Color color, float alpha, int changeColorLayer, int changeColorAtLevel)
    {
        for (int i = 0; i < beamArray.Length; i++)
        {
            SpriteRenderer spriteRenderer = beamArray[i].GetComponent<SpriteRenderer>();
            // Color goes only to beams at index changeColorLayer - 1 and above, and only once
            // currentLevel reaches changeColorAtLevel; alpha goes to every beam. With a layer of
            // 2, beam 0 keeps its color.
            if (currentLevel >= changeColorAtLevel && i >= changeColorLayer - 1)
            {
                spriteRenderer.color = color;
            }
            UnityUtil.SetAlpha(spriteRenderer, alpha);
        }
    }

    public void ShowWithAnim()
    {
        // Each beam is squeezed to 0.06 wide, then after 0.15 s widens back to 1 over 0.25 s. All
        // beams animate at once, including ones SetBeam did not enable.
        for (int i = 0; i < beamArray.Length; i++)
        {
            var beam = beamArray[i];
            var scale = beam.transform.localScale;
            scale.x = 0.06f;
            beam.transform.localScale = scale;

            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.15f);

            sequence.Append(beam.transform.DOScaleX(1, 0.25f).SetEase(Ease.OutCirc));
        }
    }

    void MoveLightTransform(Transform trf)
    {
        var pos = trf.position;
        pos.y -= 0.2f;
        trf.position = pos;
    }
}
