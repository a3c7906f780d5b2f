/*
 * Grows a fire by scaling the start lifetimes of four particle systems by the fraction timeTotal /
 * fireOutTime. The fraction starts at start_fire_percent and rises with play time until it reaches
 * 1, after which Update changes nothing more.
 */
using UnityEngine;
public class FireScript : MonoBehaviour
{
    public const float start_fire_percent = 40;
    public GameObject fireAlpha;
    public GameObject fireAdd;
    public GameObject glow;
    public GameObject sparks;
    private ParticleSystem psFireAlpha,psFireAdd, psGlow, psSparks;

    /// <summary>
    /// Seconds of burn time that correspond to full size; it is also the divisor for the fraction,
    /// so it must be nonzero.
    /// </summary>
    [SerializeField]
    private float fireOutTime = 30;

    private float startLifeTimeAlpha = 1.6f;
    private float startLifeTimeAdd = 1.2f;
    private float startLifeTimeGlow = 1.2f;
    private float startLifeTimeSparks = 2f;
    private float timeTotal;
    private float changeFireInterval;
    private bool isPutOut;
    void Start()
    {
        psFireAlpha = fireAlpha.GetComponent<ParticleSystem>();
        psFireAdd = fireAdd.GetComponent<ParticleSystem>();
        psGlow = glow.GetComponent<ParticleSystem>();
        psSparks = sparks.GetComponent<ParticleSystem>();

        // With the default 30 s this starts timeTotal at 12 s, so the first fraction is 0.4 and
        // the alpha lifetime is 1.6 * 0.4 = 0.64.
        timeTotal = fireOutTime * start_fire_percent / 100;
        SetStartLifeTime(timeTotal / fireOutTime);
    }
    void Update()
    {
        if (isPutOut)
        {
            return;
        }
        timeTotal += Time.deltaTime;
        changeFireInterval += Time.deltaTime;
        // Applies the new fraction at most about once per second, except on the frame that reaches
        // fireOutTime, which applies at once and can give a fraction slightly above 1.
        if(changeFireInterval >= 1f || timeTotal >= fireOutTime)
        {
            SetStartLifeTime(timeTotal / fireOutTime);
            changeFireInterval = 0;
            if (timeTotal >= fireOutTime)
            {
                isPutOut = true;
            }
        }
    }
    /// <summary>
    /// Sets every lifetime to zero and makes later Update calls return early, so nothing restores
    /// them.
    /// </summary>
    void PutOut()
    {
        SetStartLifeTime(0);
        isPutOut = true;
    }
    void SetStartLifeTime(float percent)
    {
        Debug.Log(">>>>>percent:"+percent);
        psFireAlpha.startLifetime = startLifeTimeAlpha * percent;
        psFireAdd.startLifetime = startLifeTimeAdd * percent;
        psGlow.startLifetime = startLifeTimeGlow * percent;
        psSparks.startLifetime = startLifeTimeSparks * percent;
    }
}
