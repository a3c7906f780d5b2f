/*
 * Flies a UI element back and forth across the screen on a wavy path. Start places it just off the
 * right edge. Update eases it toward a target that moves 100 units sideways each time the element
 * comes within 100 units of it, taking the height offsets from flyPositionYArray in turn. Once
 * past the far edge, it turns round and mirrors itself.
 */
using UnityEngine;
using DG.Tweening;

public class FlappySurprise : MonoBehaviour {
	public float speed = 1.8f;
	private int postionYIndex;
	public float[] flyPositionYArray = new float[]{150,0,230,0,-100,0};
	private float positionFrom;
	private float positionTo;
	private float moveX = -100f;
	private float initPositionY;
	private Vector2 newPosition;
	// Use this for initialization
	void Start () {
		InitPosition();
	}

	private void InitPosition(){
		// Half the screen width plus half the element's width puts it fully off-screen; for
		// example, a 1080-wide screen and a 200-wide element give 640, mirrored to -640.
		positionFrom = Screen.width/2 + GetComponent<RectTransform>().rect.width/2;
		positionTo = -positionFrom;
		initPositionY = transform.localPosition.y;
		newPosition = new Vector2 (positionFrom, initPositionY);
		transform.localPosition = newPosition;
	}

	private void PositionChange(){
		Vector2 pos = transform.localPosition;
		// Wraps the index so the height offsets repeat: 150, 0, 230, 0, -100, 0, 150 and so on.
		if (postionYIndex >= flyPositionYArray.Length) {
			postionYIndex = 0; 
		}
		newPosition = new Vector2(pos.x+moveX, initPositionY+flyPositionYArray[postionYIndex]);
		postionYIndex++;
    }
	
	// Update is called once per frame
	void Update () {
		
		if (Vector2.Distance(transform.localPosition, newPosition) < 100) {
			PositionChange ();
			if (moveX > 0) {
				if(transform.localPosition.x>=positionTo){
					ChangeDirection ();
				}
			} else if(moveX <0 ){
				if (transform.localPosition.x <= positionTo) {
					ChangeDirection ();
				}
			}
		}
		// Lerp by deltaTime * speed covers a fraction of the remaining gap each frame, so the
		// element slows as it nears the target.
		transform.localPosition = Vector3.Lerp(transform.localPosition, newPosition, Time.deltaTime * speed);
	}

	/// <summary>
	/// Swaps the bounds, reverses the step and flips scale.x so the sprite faces its new direction.
	/// </summary>
	private void ChangeDirection(){
		positionTo = -positionTo;
		positionFrom = -positionFrom;
		moveX = -moveX;
		Vector3 scale = transform.localScale;
		scale.x = -scale.x;
		transform.localScale = scale;
	}
}
