using UnityEngine;

public class Spin : MonoBehaviour
{
	
	Vector2 pos;

	public Texture t;

	// Use this for initialization
	void Start ()
	{
		// Until the first touch, the image sits here.
		pos = new Vector2 (100, 100);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0) {
			// Touch position has its origin at the bottom-left, while GUI rects measure from the
			// top-left, so y is flipped.
			pos = Input.GetTouch (0).position;
			pos.y = Screen.height - pos.y;
		}
		this.GetComponent<Transform> ().Rotate (Time.deltaTime * 60, Time.deltaTime * 60, Time.deltaTime * 60);
	}

	void OnGUI ()
	{
		if (t != null) {
			GUI.DrawTexture (new Rect (pos.x, pos.y, 100, 100), t);
		}
		
	}
}
