/*
 * Runs a compass screen. Start sets up the language, places the clock, scales the dial to the
 * screen and sends an init message to an AdMob component. For the first second, Update only checks
 * whether the compass reports a nonzero heading. After that, each frame hides a black overlay and
 * records which object a click hit by raycast. It also refreshes the clock, eases the dial toward
 * the heading plus the offset of the last pressed N/S/E/W button, and slides a border under that
 * button. Objects are looked up by exact name every frame.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

public class Compass : MonoBehaviour {

	/// <summary>
	/// Name of the object clicked this frame. TOUCHSCREEN empties it every frame, so a button press
	/// acts only once.
	/// </summary>
	private string TOUCHEDOBJECT;
	private string TextHours = "TextHours";
	private string TextDegree = "TextDegree";
	private string CompassObject = "Compass";
	/// <summary>
	/// Used as a Lerp factor times deltaTime. At 60 fps, 3 × 0.0167 ≈ 0.05, so the dial covers
	/// about 5% of the remaining angle per frame.
	/// </summary>
	private float DegreeSpeed = 3;
	private int Degree;
	private string DirectionSelected;
	private float OBJButtonBorderSpeed = 10;
	private float OBJButtonBorderTarget;
	/// <summary>
	/// Degrees added to the negated heading: 0 for N, 90 for E, 180 for S and 270 for W.
	/// </summary>
	public float ValueADD;
	private TextMesh tempText;
	private string TextDeviceError;
	/// <summary>
	/// Stays false if every heading read so far was zero. While false, MYCOMPASS shows the error
	/// text instead of degrees.
	/// </summary>
	private bool isDeviceOK = false;

	//Textures
	public Texture2D ButtonO;
	/// <summary>
	/// Alternative button faces that Language puts on the direction buttons for some system
	/// languages.
	/// </summary>
	public Texture2D ButtonL;
	public Texture2D ButtonA;
	public Texture2D ButtonC;
	public Texture2D ButtonK;
	public Texture2D Button3;
	public Texture2D ButtonB;

	public virtual void Start () {
		Language ();

		DirectionSelected = "N";
		OBJButtonBorderTarget = GameObject.Find ("Button N").transform.position.x;
		GameObject.Find (TextHours).transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.02f, 0.999f, Camera.main.nearClipPlane));
		// Example: 1080×1920 gives 0.5625, and adding 0.335 makes about 0.9, used as the dial's x
		// and y scale.
		float aspectRatio = UnityBuiltins.parseFloat (Screen.width) / UnityBuiltins.parseFloat (Screen.height);
		
		aspectRatio += 0.335f;
		
		GameObject.Find (CompassObject).transform.localScale = new Vector3 (aspectRatio, aspectRatio, 1);
		
		GetComponent("AdMob").SendMessage("ADMOBINITIAL");
		
		//Divece
		if(-Input.compass.magneticHeading != 0)
			isDeviceOK = true;
		
	}
	
	public virtual void Update () {
		// Until one second has passed, clicks, the clock and the dial are ignored and the overlay
		// stays in place.
		if (Time.time > 1) {
			Vector3 tempPos = GameObject.Find ("BlackScreen").transform.position;
			tempPos.x = 999;
			GameObject.Find ("BlackScreen").transform.position = tempPos;
			TOUCHSCREEN ();
			Clock ();
			MYCOMPASS ();
			
			if (TOUCHEDOBJECT == "Button N") {
				OBJButtonBorderTarget = GameObject.Find ("Button N").transform.position.x;
				ValueADD = 0;
			}
			if (TOUCHEDOBJECT == "Button S") {
				OBJButtonBorderTarget = GameObject.Find ("Button S").transform.position.x;
				ValueADD = 180;
			}
			if (TOUCHEDOBJECT == "Button W") {
				OBJButtonBorderTarget = GameObject.Find ("Button W").transform.position.x;
				ValueADD = 270;
			}
			if (TOUCHEDOBJECT == "Button E") {
				OBJButtonBorderTarget = GameObject.Find ("Button E").transform.position.x;
				ValueADD = 90;
			}

			// The factor is 10 × deltaTime, about 0.17 of the gap per frame at 60 fps. At 0.1 s or
			// more per frame it reaches 1 and the border jumps straight to the button.
			float borderX = Mathf.Lerp (GameObject.Find ("Button Border").transform.position.x,
			                      OBJButtonBorderTarget,
			                      OBJButtonBorderSpeed * Time.deltaTime);
			
			Vector3 tempPos2 = GameObject.Find ("Button Border").transform.position; 
			tempPos2.x = borderX;
			GameObject.Find ("Button Border").transform.position = tempPos2;

			//Hardware back button (Escape)
			if(Input.GetKeyDown(KeyCode.Escape)){
				GetComponent("AdMob").SendMessage("ADMOBDISABLE");
				Application.Quit();
			}
		
		}else{
			//Divece
			if(-Input.compass.magneticHeading != 0)
				isDeviceOK = true;
		}
		
	}
	
	//Using physics to check which Object is being pressed.
	public virtual void TOUCHSCREEN()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit = new RaycastHit ();
		TOUCHEDOBJECT = string.Empty;
		// Only the frame the button goes down counts, so holding it does not repeat the hit.
		if (Input.GetMouseButtonDown (0))
			if (Physics.Raycast (ray, out hit))
				TOUCHEDOBJECT = hit.transform.gameObject.transform.name;
	}
	
	public virtual void MYCOMPASS()
	{
		if (isDeviceOK) {
		
			// LerpAngle turns the short way, so going from 350 to 10 moves 20 degrees, not 340.
			// Example: heading 30 with E selected gives a target of -30 + 90 = 60.
			float angle = Mathf.LerpAngle (GameObject.Find (CompassObject).transform.eulerAngles.z, -Input.compass.magneticHeading + ValueADD, DegreeSpeed * Time.deltaTime);
			Vector3 tempAngles = GameObject.Find (CompassObject).transform.eulerAngles;
			tempAngles.z = angle;
			GameObject.Find (CompassObject).transform.eulerAngles = tempAngles;
			
			// eulerAngles.z lies in 0–360 and the cast truncates, so 59.8 shows as 59.
			Degree = (int)GameObject.Find (CompassObject).transform.eulerAngles.z;
		
			tempText = (TextMesh)GameObject.Find (TextDegree).gameObject.GetComponent (typeof(TextMesh));
			tempText.text = Degree + "º";
		
		}else{
			// These fixed size and position values are applied again on every frame without a
			// sensor.
			tempText = (TextMesh)GameObject.Find (TextDegree).gameObject.GetComponent (typeof(TextMesh));
			tempText.characterSize = 0.1f;
			Vector3 tempPos = this.tempText.transform.position;
			tempPos.y = -0.26f;
			this.tempText.transform.position = tempPos;
			tempText.text = TextDeviceError;
		}
	}

	public virtual void Clock()
	{

		tempText = (TextMesh)GameObject.Find (TextHours).gameObject.GetComponent(typeof(TextMesh));
		// "hh" is a 12-hour clock; the child TextAM shows the current culture's AM/PM designator.
		tempText.text = DateTime.Now.ToString ("hh:mm");
		tempText = (TextMesh)GameObject.Find (TextHours + "/TextAM").gameObject.GetComponent(typeof(TextMesh));
		tempText.text = DateTime.Now.ToString ("tt");
	}

	public virtual void Language()
	{
		
		// Each language test is independent and at most one matches. Languages that change only W
		// or E keep the default faces on the other buttons, and any unmatched language falls back
		// to English.
		bool isTranslated = false;
		if (Application.systemLanguage.ToString () == "Portuguese") {
			TextDeviceError = "Seu dispositivo não aceita\r\n sensores de direção!";
			GameObject.Find ("Button W").renderer.material.mainTexture = ButtonO;
			GameObject.Find ("Button E").renderer.material.mainTexture = ButtonL;
			isTranslated = true;
		} 
		if (Application.systemLanguage.ToString () == "Spanish") {
			TextDeviceError = "El dispositivo no acepta\r\n sensores de dirección!";
			GameObject.Find ("Button W").renderer.material.mainTexture = ButtonO;
			GameObject.Find ("Button E").renderer.material.mainTexture = ButtonA;
			isTranslated = true;
		} 
		if (Application.systemLanguage.ToString () == "Italian") {
			TextDeviceError = "Il tuo dispositivo non accetta\r\n i sensori di direzione!";
			GameObject.Find ("Button W").renderer.material.mainTexture = ButtonO;
			isTranslated = true;
		} 
		if (Application.systemLanguage.ToString () == "French") {
			TextDeviceError = "Votre appareil n'accepte pas\r\n les capteurs de direction!";
			GameObject.Find ("Button W").renderer.material.mainTexture = ButtonO;
			isTranslated = true;
		} 
		if (Application.systemLanguage.ToString () == "German") {
			TextDeviceError = "Ihr Gerät nicht akzeptieren\r\n Richtungssensoren!";
			GameObject.Find ("Button E").renderer.material.mainTexture = ButtonO;
			isTranslated = true;
		} 
		if (Application.systemLanguage.ToString () == "Russian") {
			TextDeviceError = "Устройство не принимает\r\n датчики направления!";
			GameObject.Find ("Button N").renderer.material.mainTexture = ButtonC;
			GameObject.Find ("Button S").renderer.material.mainTexture = ButtonK;
			GameObject.Find ("Button W").renderer.material.mainTexture = Button3;
			GameObject.Find ("Button E").renderer.material.mainTexture = ButtonB;
			isTranslated = true;
		} 
		if (isTranslated == false) {
			TextDeviceError = "Your device does not accept\r\n direction sensors!";
		}
		
	}

}
