/*
 * Runs one photo wall form, opened on demand through Instance or OpenUI. Open clears the wall and
 * lays out the non-null textures in three centred columns. It sizes each tile from the screen
 * width and the image aspect, then makes the wall tall enough for every row.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

public class GC_UIPhotoWall : GC_UIForm {
	public const string TAG = "UI/Common/Photo Wall/UI PhotoWall";
	private static GC_UIPhotoWall m_Instance;
	public static GC_UIPhotoWall OpenUI(){
		if (m_Instance == null) 
			m_Instance = GC.UI.Open (GC_UIPhotoWall.TAG) as GC_UIPhotoWall;
		return m_Instance;
	}
	public static void CloseUI(){ 
		GC.UI.FormClose (GC_UIPhotoWall.Instance); 
	}
	/// <summary>
	/// Reading Instance when no form exists opens one, so CloseUI with no open form first opens
	/// one.
	/// </summary>
	public static GC_UIPhotoWall Instance {
		get {
			if (m_Instance == null) OpenUI ();
			return m_Instance;
		}
		private set { m_Instance = value; }
	}
	void Start () { 
		Window.ActiveCloseBtn = true;
	}

	public GC_UIPhotoWallLi prefab;
	public RectTransform wall;
	public void Open(Texture2D[] t2ds, Vector2 imgSize){
		Global.DelAllChild (wall);
		int left = 300;
		int marginX = 40;
		int line = 3;
		int marginY = 60;
		// Tile width is set on the statics shared by every tile. For example, a 1380 px screen
		// gives (1380-300-80)/3 = 333, and a 4:3 imgSize gives h = 249.
		GC_UIPhotoWallLi.w = (Screen.width-left-(line-1)*marginX)/line;
		GC_UIPhotoWallLi.h = (int)(GC_UIPhotoWallLi.w * imgSize.y / imgSize.x);
		float topY = -GC_UIPhotoWallLi.h/1.5f;
		// Every texture is cut to this same rect from its bottom-left corner, so each one is
		// expected to be at least imgSize.
		Rect rect = new Rect (0, 0, imgSize.x, imgSize.y); 
		int count = 0;
		for (int i = 0, imax = t2ds.Length; i < imax;i++){
			if (t2ds [i] != null) {
				Vector2 pos = Vector2.zero;
				// count%line-1 gives column offsets -1, 0 and +1, placing the three columns left,
				// centre and right of the anchor.
				pos.x = (count%line-1) * (GC_UIPhotoWallLi.w+marginX);
				pos.y = topY - count/line * (GC_UIPhotoWallLi.h+marginY);
				GC_UIPhotoWallLi li = Instantiate (prefab, pos, new Quaternion ());
				li.T.SetParent (wall, false);
				li.SetTexture (t2ds [i], rect);
				li.RT.anchoredPosition = pos;
				li.RT.sizeDelta = new Vector2 (GC_UIPhotoWallLi.w, GC_UIPhotoWallLi.h);
				count++;
			}
		}
		Vector2 size = wall.sizeDelta;
		// As many rows as the photos fill, so 6 photos give 2 rows and 7 give 3.
		size.y = ((count+line-1)/line) * (GC_UIPhotoWallLi.h+marginY);
		wall.sizeDelta = size;
	}
}
