/*
 * A photo tile that picks a random scale of 0.85–1.15 and a tilt of up to ±10 degrees in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

public class GC_UIPhotoWallLi : GC_UIWeiget {

	public static int w = 160;
	public static int h = 120;
	public Image img;
	void Start () { 
		T.localScale = new Vector3 (1,1,1)*(Random.value*0.3f+0.85f);
		T.localEulerAngles = new Vector3 (0,0,10)*(Random.value-Random.value);
	}
	public void SetTexture(Texture2D t2d, Rect rect){
		img.sprite = Sprite.Create (t2d, rect, Vector2.zero);
	}
}
