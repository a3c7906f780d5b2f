/*
 * Typewriter effect: Start takes the Text's content and clears it, and StartEffect reveals it one
 * character at a time on unscaled time. The optional callback runs once the full text is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextUpdateAnim : MonoBehaviour {

    /// <summary>
    /// Used as the seconds between characters: at 0.1, a 12-character text takes about 1.2 s.
    /// </summary>
    public float charsPerSecond = 0.1f;

    private string words;
    private bool isActive;
    private float timer;
    private Text myText;

    private int currentPos;
    private System.Action didDissmissAction;


    void Start() {
        timer = 0;
        // This resets isActive, so StartEffect has to be called after Start.
        isActive = false;

        myText = GetComponent<Text>();
        words = myText.text;
        myText.text = string.Empty;
    }

    void Update() {
        OnStartWriter();
    }

    public void StartEffect(System.Action dismissCallback = null) {
        didDissmissAction = dismissCallback;
        isActive = true;
    }

    private void OnStartWriter() {
        if (isActive) {
            timer += Time.unscaledDeltaTime;

            if (timer >= charsPerSecond) {
                // The timer is reset rather than reduced, so at most one character appears per
                // frame, even after a long frame.
                timer = 0;
                currentPos++;

                myText.text = words.Substring(0, currentPos);

                if (currentPos >= words.Length) {
                    OnFinish();
                }
            }
        }
    }

    private void OnFinish() {
        isActive = false;
        timer = 0;
        currentPos = 0;
        myText.text = words;

        if (didDissmissAction != null) {
            didDissmissAction();
        }
    }


}
