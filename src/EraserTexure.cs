/*
 * A coin-paid scratch card over a UI image. An Alpha8 mask texture is handed to a private copy of
 * the image's material as _RendTex. The mask starts at alpha 1, and pixels under the pointer drop
 * to alpha 0 while dragging: pointer down starts a drag, Update erases at the mouse each frame,
 * and pointer up erases once more. When most of the centre area is erased, the whole mask is
 * cleared, scratching stops, and a reward event carries costCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EraserTexure : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {	
	public Image image;	
	public Canvas canvas;
	public int costCoin;

	public  int brushScale = 100;
	private Material eraserMaterial;
	private Texture2D texRender;
	private RectTransform mRectTransform;
	private Vector2 start = Vector2.zero;
	private Vector2 end = Vector2.zero;
	private int count;
	private bool isMove;
	private bool disableScratch;
	private bool isCostCoin;
	
	void Awake()
    {
        mRectTransform = image.GetComponent<RectTransform>();
    }
	
	void Start()
    {
		// The mask has the same pixel size as the image's texture; it is destroyed in OnDestroy
		// together with the copied material.
		texRender = new Texture2D(image.mainTexture.width, image.mainTexture.height, TextureFormat.Alpha8, true);
		// Copying the material keeps this mask from affecting other images that share the original
		// material.
		eraserMaterial = GameObject.Instantiate(image.material);
		eraserMaterial.SetTexture("_RendTex", texRender);
		image.material = eraserMaterial;
		Reset();
	}

	void OnDestroy() {
		Destroy(texRender);
		Destroy(eraserMaterial);
	}

	bool CostCoin() {
		// A zero price defaults to 200, and that same value is what the reward event reports
		// later.
		if (costCoin == 0) {
			costCoin = 200;
		}
		// Payment happens once per instance: after the first success, calls return true without
		// charging again.
		if (isCostCoin) {
			return true;
		}
		// With 250 coins and a price of 200, 200 is deducted and true is returned. With 150 coins,
		// the shop opens and false is returned.
		if (GameRecord.CoinsVolume >= costCoin) {
			GameRecord.CostCoins(costCoin);
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent(EventName.EVENT_COST_COIN));
            PlatformUtils.ReportEvent("scratcher", "" + costCoin, "");
			isCostCoin = true;
			return true;
		}

        ShopDialog.ShowDialog(true);
        return false; 
    }
	
	public void OnPointerDown(PointerEventData data) {
		start = ConvertSceneToUI(data.position);
		isMove = true;
    }
	
	public void OnPointerUp(PointerEventData data) {
		isMove = false;
		if (disableScratch) {
			return;
		}
		OnMouseMove(data.position);
		start = Vector2.zero;
    }

	void Update() {
		if (disableScratch) {
			return;
		}
		if (isMove) {
			OnMouseMove(Input.mousePosition);
		}
	}

	Vector2 ConvertSceneToUI(Vector3 posi) {
		Vector2 position;  
		// Projects the screen point into the image rect's local space through the canvas camera. A
		// point that cannot be projected gives Vector2.zero, which is the rect's pivot.
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTransform, 
																	posi, 
																	canvas.worldCamera, 
																	out position))
		{
		 	return position;
		 }
		 return Vector2.zero;
	}
	
	void OnMouseMove(Vector2 position) {
		end = ConvertSceneToUI(position);
		if (mRectTransform.rect.Contains(end)) {
			// brushScale acts as a diameter; integer division turns 100 into a radius of 50
			// pixels.
			var scale = brushScale/2;
			// Moves from pivot-centred local coordinates to mask pixels, assuming a centred pivot
			// and a rect the size of the mask. With a 400×400 mask, local (-200,-200) maps to
			// pixel (0,0).
			Vector2 point = new Vector2(end.x + texRender.width/2, end.y + texRender.height/2);
			Draw(point, scale);
		}

		if (start.Equals(Vector2.zero)) {
			return;
		}
		start = end;
	}
	
	void Reset() {
		// Sets every mask pixel to alpha 1, the unscratched state; Draw and Clear later lower
		// pixels to alpha 0.
		Color[] colors = new Color[texRender.width * texRender.height];
		var col = Color.white;
		for (var i = 0; i < colors.Length; i++) {
			colors[i] = col;
		}
		texRender.SetPixels(colors);
		texRender.Apply();
	}
	private void Clear() {
		// Sets every pixel's alpha to 0 once the scratch counts as done, then reapplies the
		// texture to the material.
		for (int i = 0; i < texRender.width; i++) { 
			for (int j = 0; j < texRender.height; j++) {
				var color = texRender.GetPixel(i, j);
				color.a = 0;
				texRender.SetPixel(i, j, color);
			}			
		}		
		texRender.Apply();
		eraserMaterial.SetTexture("_RendTex", texRender);
	}
	private void Draw(Vector2 point, float radius) {
		var rect = new Rect(point.x - radius, point.y - radius, radius * 2, radius * 2);
		// Completion is checked before each stroke, so the stroke that crosses the threshold still
		// erases, and the next move triggers the reward. disableScratch then stops both Update and
		// pointer up from erasing.
		if (DetectScratchDone()) {
			disableScratch = true;
			Clear();
            Reg.EventDispatcher.DispatchEventWith<int>(EventName.EVENT_GET_REWARD, costCoin);
			return;
		}

		// Walks the square around the circle, skips pixels outside the texture, and clears only
		// those within the radius. A radius of 50 clears about 7,850 pixels.
		for (int i = (int)rect.xMin; i < (int)rect.xMax; i++) { 
			for (int j = (int)rect.yMin; j < (int)rect.yMax; j++) {
				if (i < 0 || i >= texRender.width || j < 0 || j >= texRender.height) {
					continue;
				}
				if (Vector2.Distance(point, new Vector2(i, j)) > radius) {
					continue;			
				}
				var color = texRender.GetPixel(i, j);
				color.a = 0;
				texRender.SetPixel(i, j, color);
			}			
		}
		texRender.Apply();
		eraserMaterial.SetTexture("_RendTex", texRender);
		
	}
	
	private bool DetectScratchDone() {		
		count = 0;
		// Counts cleared pixels in a 200×200 window around the centre (40,000 pixels), clipped to
		// the texture, so 34,000 is 85 percent of a full window. A mask whose clipped window holds
		// fewer pixels, such as 180×180 (32,400), never reaches completion.
		for (int i = texRender.width/2 - 100; i < texRender.width/2 + 100; i++) { 
			for (int j = texRender.height/2 - 100; j < texRender.height/2 + 100; j++) {
				if (i < 0 || i >= texRender.width || j < 0 || j >= texRender.height) {
					continue;
				}
				var color = texRender.GetPixel(i, j);
				if (color.a == 0) {
					count += 1;
				}
			}
		}
		if (count >= 34000f) {
			return true;
		}
		return false;
	}
}
