/*
 * Draws a full-screen tint that fades its alpha from srcAlpha to dstAlpha over time seconds and
 * then sends onFader to eventObject once. In Start it is scaled to cover the camera view plus a
 * 100-unit margin, and each frame it follows the camera at z = -6. After the fade ends it stops
 * updating, and on the next frame it destroys itself if destroyObject is set.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	public GameObject eventObject;

	public float srcAlpha;
	public float dstAlpha = 0.6f;
	public float time = 0.3f;
	
	public bool destroyObject;
	
	float lastTime;
	float elapsedTime;
	bool eventMessage;
	
	// Use this for initialization
	void Start () {

        Vector3 borderTopRight = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
        Vector3 borderBottomLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
        // The extra 100 units keep the edges covered if the camera moves a little.
        transform.localScale = new Vector3(borderTopRight.x - borderBottomLeft.x + 100, borderTopRight.y - borderBottomLeft.y + 100, 1);
		
		Util.SetAlpha (gameObject, srcAlpha);
		
		lastTime = Time.realtimeSinceStartup;		
	}
	
	// Update is called once per frame
	void Update () {
		if (eventMessage) {
			if(destroyObject)
                Destroy(gameObject);
            
			return;
		}
		
 		//set camera position
		Vector3 CameraPosition = Camera.main.transform.position;
		CameraPosition.z = -6;
		transform.position = CameraPosition;
		
		// Real time is used, so the fade keeps running even when Time.timeScale is 0.
		float delta = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		elapsedTime += delta;
		
		float factorTime = elapsedTime/time;
		if (factorTime >= 1)
		{
			Util.SetAlpha (gameObject, dstAlpha);
			
			// This flag makes the message go out only once and stops the fade updates.
			eventMessage = true;
            if (eventObject != null)
                eventObject.SendMessage("onFader");
		}
		else
		{
			// The alpha is a straight linear blend; with src 0, dst 0.6 and time 0.3, after 0.15 s
			// the factor is 0.5 and the alpha is 0.3.
			Util.SetAlpha (gameObject, (dstAlpha - srcAlpha) * factorTime + srcAlpha);
		}
	}
}
