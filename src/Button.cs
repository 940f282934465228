/*
 * Makes a 3D object act as a touch button. Each frame a single touch is raycast from the main
 * camera: a press on this object swaps in the down texture and enlarges it, and a release over it
 * restores the look and sends a message to eventObject. With isState set, each click flips isOn,
 * which chooses between the on and off textures and between eventMessage and eventOffMessage. It
 * needs a TPMeshTextureEx on the same object.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public bool scale = true;
	public string buttonUpName;
	public string buttonDownName;
	
	public GameObject eventObject;
	public string eventMessage;
	
	public bool pulse;
	public bool isState;
	public string buttonUpOffName;
	public string buttonDownOffName;
	public string eventOffMessage;
	bool isOn = true;
		
	Vector3 localScale;
	
	void Start ()
	{
		// This is the resting scale that every later scale change is measured from.
		localScale = transform.localScale;			
	}
	
	RaycastHit hit;
	float alpha;
	bool down;
	void Update ()
	{
        bool isTouchBegan = false;
        bool isTouchEnd = false;
        Vector2 pos = Vector2.zero;
		
		if (UnityEngine.Input.touchCount == 1) {
			isTouchBegan = UnityEngine.Input.GetTouch(0).phase == TouchPhase.Began;
			if (isTouchBegan)
				pos = UnityEngine.Input.GetTouch (0).position;
		}
		if (isTouchBegan) {
			Ray raycast = Camera.main.ScreenPointToRay (pos);
			// Whenever the ray hits anything, the frame ends here, whether or not the hit object
			// is this button.
			if (Physics.Raycast (raycast.origin, raycast.direction * 10, out hit)) {
				if (hit.transform.gameObject == gameObject) {
					onDown();
				}
				return;
			}
		}

        if (UnityEngine.Input.touchCount == 1) {
            isTouchEnd = UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended || UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled;
			if (isTouchEnd)
				pos = UnityEngine.Input.GetTouch (0).position;
		}							
		if (isTouchEnd) {
			Ray raycast = Camera.main.ScreenPointToRay (pos);
			if (Physics.Raycast (raycast.origin, raycast.direction * 10, out hit)) {
				if (hit.transform.gameObject == gameObject) {
					onUp();
					return;
				}
			}			
            // A release that lands off this button cancels a pending press without firing, and
            // onReset leaves buttons that were never pressed untouched.
            onReset();
            return;
		}

        // The idle pulse advances about 4 radians per second, so one cycle takes about 1.57 s, and
        // the scale swings between 0.95 and 1.05 times the resting scale.
        if (pulse && !down)
		{
			alpha += Time.deltaTime * 4f;
			gameObject.transform.localScale = localScale * (1f + Mathf.Cos (alpha) * 0.05f);
		}
	}

	public void onDown()
	{
		SetMaterial (false);
		SetScale (false);
		down = true;
	}
	
	public void onUp()
	{
		SetMaterial (true);
		SetScale (true);
		// A click fires only if this button also saw the press, so a touch that started elsewhere
		// and ends here just restores the look.
		if (down)
		{
			down = false;
			onClick ();
		}
	}

    public void onReset()
    {
        if (down) {
            SetMaterial(true);
            SetScale(true);
            down = false;
        }
    }
			
	void onClick ()
	{		
		if (eventObject == null)
			return;
			
		if (!isState) {
			eventObject.SendMessage (eventMessage);
		} else {
			// The state flips before the message is chosen, so the first click from the default on
			// state sends eventOffMessage.
			isOn = !isOn;
			SetMaterial (true);
			if (isOn)
				eventObject.SendMessage (eventMessage);
			else
				eventObject.SendMessage (eventOffMessage);
		}
	}
	
	void SetMaterial (bool up)
	{
		TPMeshTextureEx meshTextureEx = gameObject.GetComponent (typeof(TPMeshTextureEx)) as TPMeshTextureEx;
        if (!isState)
        {
            if (up)
                meshTextureEx.texture = buttonUpName;
            else
				meshTextureEx.texture = buttonDownName;			
		} else {
			if (up) {
				if (isOn)
					meshTextureEx.texture = buttonUpName;
			else
						meshTextureEx.texture = buttonUpOffName;
			} else {
				if (isOn)
								meshTextureEx.texture = buttonDownName;
							else
								meshTextureEx.texture = buttonDownOffName;
			}
		}
		
		meshTextureEx.applayUV ();
	}
	
	void SetScale (bool up)
	{
		if (scale) {
			if (up)
				gameObject.transform.localScale = localScale;
			else
			gameObject.transform.localScale = localScale * 1.2f;
		}
	}
	
	/// <summary>
	/// Changes the state and the texture without sending any message.
	/// </summary>
	public void setOn(bool isOn)
	{
		this.isOn = isOn;
		SetMaterial (true);
		
	}
}
