/*
 * Runs the main menu: it restores or defaults the saved settings on load, fades the background and
 * then the buttons in before starting the music, and draws the main and options screens in a fixed
 * 1280x720 layout that is scaled to the real screen. Awake reads PlayerPrefs, Start begins the
 * fade chain, OnGUI draws whichever screen currentState names, and Update lets Escape return to
 * the main screen. The options screen applies settings and writes them back to PlayerPrefs only
 * when Save is pressed.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour 
{				
	public int sensitivity;
	public int qualityLevel;
	public float sfxVolume;
	public float musicVolume;
	public float masterVolume;
	public bool toggleFullscreen;
	
	private bool switchRes = false;
	private int sHeight;
	private int sWidth;

	public int offset = 10;
	public bool toggleLights = true;	
	private bool hitApply = false;
	
	public Texture2D normalButton;
	public Texture2D hoverButton;
	public Texture2D normalBox;
		
	public GUIText credits;
	
	/// <summary>
	/// Index into the preset resolution list in DisplayOptions; 11 is the "Default" entry, which
	/// means the current screen resolution.
	/// </summary>
	private int selector = 11;
	private int prevSelector = 11;
	
	public float yOffset = 60.0f;
	public float buttonWidth = 200.0f;
	public float buttonHeight = 50.0f;
	
	public float originalWidth = 1280.0f;
	public float originalHeight = 720.0f;
	
	float alpha = 1.0f;
	/// <summary>
	/// Counts finished fades. At 0 the background fades in, at 1 the buttons fade in, and from 2 on
	/// everything is drawn opaque.
	/// </summary>
	int fadeStates = 0;
	/// <summary>
	/// Index into mainMenuBackground; it moves from 0 to 1 once the third fade finishes.
	/// </summary>
	int bgChanger = 0;
	
	bool canRecordSaveData = true;
	
	public GUISkin mySkin;
	public Texture2D[] mainMenuBackground;
	enum menuStates {Fade, Main, Credits, Options};
	menuStates currentState = menuStates.Main;
	
	Vector3 scale;
	bool fading;
	
	float mouseSenseSave;
	int graphicsSave;
	float gammaSave;
	float volumeSave;
	bool isDrop = false;
	
	GameObject music;
	GameObject sound;
	
	void Awake()
	{
		// A stored "Quality Level" key is taken to mean that a full set of settings has been saved
		// by the Save button.
		if(PlayerPrefs.HasKey("Quality Level"))
		{
			qualityLevel = PlayerPrefs.GetInt("Quality Level");
			QualitySettings.SetQualityLevel(qualityLevel);
			masterVolume = PlayerPrefs.GetFloat("Volume");
			sensitivity = PlayerPrefs.GetInt("Sensitivity");
			
			GameObject.Find("SFX").GetComponent<AudioSource>().volume = masterVolume;
			GameObject.Find ("Music").GetComponent<AudioSource>().volume = masterVolume;
			
			
			int isFull = PlayerPrefs.GetInt("Full");
			// The stored flag is expected to be 0 or 1; any other value leaves the Inspector value
			// unchanged. The Lights flag below works the same way.
			if(isFull == 0)
				toggleFullscreen = false;
			if(isFull == 1)
				toggleFullscreen = true;
			
			#region Lighting
			int hasL = PlayerPrefs.GetInt("Lights");
			if(hasL == 0)
				toggleLights = false;
			
			if(hasL == 1)
				toggleLights = true;
			#endregion
			
			// The saved resolution is re-applied when its width or height differs from the current
			// one.
			if(Screen.currentResolution.width != PlayerPrefs.GetInt("Width")
				|| Screen.currentResolution.height != PlayerPrefs.GetInt("Height"))
					Screen.SetResolution(PlayerPrefs.GetInt("Width"), PlayerPrefs.GetInt("Height"), toggleFullscreen);
		}
		

		
		else
		{
			currentState = menuStates.Main;
			sensitivity = 6;
			qualityLevel = QualitySettings.GetQualityLevel();
			sfxVolume = GameObject.Find("SFX").GetComponent<AudioSource>().volume;
			musicVolume = GameObject.Find("Music").GetComponent<AudioSource>().volume;
			masterVolume = .04878657f;
			toggleFullscreen = Screen.fullScreen;
		}
		
		// Both branches end here, so the resolution fields start at the current resolution until a
		// preset is chosen.
		sHeight = Screen.currentResolution.height; // updates master height
		sWidth = Screen.currentResolution.width; // updates master width

	}
	void Start()
	{
		music = GameObject.Find("Music");
		sound = GameObject.Find("SFX");
		
		// The same master volume drives both sources; nothing in this class applies the separate
		// sfx and music fields.
		music.GetComponent<AudioSource>().volume = masterVolume;
		sound.GetComponent<AudioSource>().volume = masterVolume;
		
		StartCoroutine(Fade(3.0f, true));
	}
	void RestartFade(float fTime)
	{
		StartCoroutine(Fade(fTime, true));
	}
	/// <summary>
	/// Raises alpha from 0 to 1 over fadeTime seconds. For example, with fadeTime 3 at 60 fps, t
	/// grows by about 0.0056 each frame and reaches 1 after about 180 frames.
	/// </summary>
	IEnumerator Fade(float fadeTime, bool eh) {
			// Stops a second fade from running over one already in progress, since both would
			// write the same alpha.
			if(fading)
				yield break;
			
		    fading = true;
		    float t = 0.0f;
		    while (t < 1.0f) 
			{
		        t += Time.deltaTime / fadeTime;
		        alpha = Mathf.Clamp01 (t);

		       	// A zero-second wait resumes the loop on a later frame, so the fade keeps step
		       	// with rendering.
		       	yield return new WaitForSeconds(.0f); 
		    }
		    // The flag is cleared before RestartFade, so the next fade is not blocked by the
		    // guard.
		    fading = false;
		
			fadeStates++;
			// The first two fades chain into near-instant 0.01 s fades, so the buttons appear
			// almost at once after the background.
			if(fadeStates < 3)
				RestartFade(0.01f);
					
			else
			{
				// Reached on the third completed fade; it needs the Audio component on the Music
				// object to have at least one clip.
				music.GetComponent<AudioSource>().clip = music.GetComponent<Audio>().music[0];
				music.GetComponent<AudioSource>().Play();
				bgChanger = 1;
				Camera.main.backgroundColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			}			
	}
	void Update()
	{
		CheckKeys();
	}
	
	void OnGUI()
	{	
		GUI.skin = mySkin;
		GUI.skin.button.hover.background = hoverButton;
		GUI.skin.button.normal.background = normalButton;
		GUI.skin.button.active.background = hoverButton;

		
    	// The menu is laid out in 1280x720 units. On a 1920x1080 screen the scale is 1.5 on both
    	// axes, so a 200-unit button is drawn 300 pixels wide.
    	scale.x = Screen.width / originalWidth; // calculate hor scale
    	scale.y = Screen.height / originalHeight; // this in vert scale
    	scale.z = 1;
    
    	Matrix4x4 svMat = GUI.matrix; // save current matrix

    	GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);     
		
		switch(currentState)
		{
		case menuStates.Main:
			DisplayMenu();
			break;
			
		case menuStates.Credits:
			// The credits crawl is drawn by the Credits component, so this screen draws nothing
			// here.
			break;
			
		case menuStates.Options:
			DisplayOptions();
			break;
			
		default:
			DisplayMenu();
			break;
		}
		
		GUI.matrix = svMat; // restore matrix

	}
	public void DisplayMenu()
	{
		GUI.skin.button.fontSize = 24;
		GUI.skin.label.fontSize = 48;
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		
		GUI.skin.button.alignment = TextAnchor.LowerCenter;
		
		Color origColor = GUI.color;
		
		
		// Only the background uses the fading alpha while fadeStates is 0. GUI.color is then
		// restored, so the later controls do not inherit it.
		if(fadeStates == 0)
			GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		
		GUI.DrawTexture(new Rect(0,0, originalWidth, originalHeight), mainMenuBackground[bgChanger], ScaleMode.StretchToFill);
		
		GUI.color = origColor;
		if(fadeStates == 1)
			GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		
		if(fadeStates > 1)
			GUI.color = origColor;
		

		// The buttons are hidden until the background fade has finished.
		if(fadeStates != 0)
		{
			
			if(GUI.Button (new Rect(originalWidth / 2.0f - 314 , originalHeight / 2.0f + yOffset, buttonWidth, buttonHeight), "Start"))
			{
				Application.LoadLevel("Level");
				// The time scale is reset to 1 so that play does not stay frozen if it was paused
				// earlier.
				Time.timeScale = 1.0f;
			}
			
			#region GUIControl
			if(GUI.Button (new Rect(originalWidth / 2.0f - 145 , originalHeight / 2.0f + yOffset, buttonWidth, buttonHeight), "Options"))
			{
				currentState = menuStates.Options;
			}
			
			if(GUI.Button (new Rect(originalWidth / 2.0f + 48, originalHeight / 2.0f + yOffset, buttonWidth, buttonHeight), "Credits"))
			{
				currentState = menuStates.Credits;
				// Starts the crawl on the Credits component attached to the credits text.
				credits.GetComponent<Credits>().crawling = true;
			}
			
			if(GUI.Button (new Rect(originalWidth / 2.0f + 200, originalHeight / 2.0f + yOffset, buttonWidth, buttonHeight), "Exit"))
			{
				Application.Quit();
			}
			#endregion
		}
	}
	public void DisplayOptions()
	{
		GUI.skin.label.fontSize = 48;
		GUI.skin.button.fontSize = 24;
		GUI.Label(new Rect(originalWidth / 2.0f - 100, 60, 220, 75), "Options");
		
		GUI.skin.label.fontSize = 24;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.skin.button.alignment = TextAnchor.UpperCenter;
		#region Slider Mania
		GUI.Label(new Rect(originalWidth / 3.0f - 130, 125 + offset, 300, 60), "Mouse Sensitivity");
		// The cast drops the fraction, so the top value of 10 is reached only at the right end of
		// the slider. The quality slider behaves the same way over 0 to 5.
		sensitivity = (int)GUI.HorizontalSlider(new Rect(originalWidth / 2.0f + 45, 135 + offset, 200, 50), sensitivity, 1, 10);
		
		GUI.Label(new Rect(originalWidth / 3.0f - 30, 200 + offset, 200, 60), "Volume");
		masterVolume = GUI.HorizontalSlider(new Rect(originalWidth / 2.0f + 45, 210 + offset, 200, 50), masterVolume, 0.0f, 1.0f);
		
		GUI.Label(new Rect(originalWidth / 3.0f - 30, 275 + offset, 200, 60), "Graphics");
		qualityLevel = (int)GUI.HorizontalSlider(new Rect(originalWidth / 2.0f + 45, 285 + offset, 200,50), qualityLevel, 0, 5);
		
		GUI.Label(new Rect(originalWidth / 3.0f - 30, 350 + offset, 200, 60), "Resolution");
		
		// switchRes records whether a preset is chosen, which tells Save whether to change the
		// resolution or only the fullscreen mode.
		if(selector != 11)
		{
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
			// The text shows sWidth and sHeight as set by the switch below on an earlier frame.
			GUI.Label(new Rect(originalWidth / 2.0f + 45 , 360 + offset, 200, 60), sWidth + "x" + sHeight);
			switchRes = true;
		}
		else
		{
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(originalWidth / 2.0f + 45, 360 + offset, 200, 60), "Default");
				switchRes = false;
		}

		if(hitApply)
		{
			GUI.Label(new Rect(originalWidth / 2.0f - 200, 600, 400, 150), "Hit APPLY to save your resolution.");	
		}
				
		if(GUI.Button (new Rect(originalWidth / 2.0f + 35, 360 + offset, 32, 30), "-"))
		{
			selector--;
		}
		if(GUI.Button(new Rect(originalWidth / 2.0f + 225, 356 + offset, 32, 30), "+"))
		{
			selector++;
		}
		// The selector wraps around: "-" at 0 gives -1, which becomes 11, and "+" at 11 gives 12,
		// which becomes 0.
		if(selector > 11)
			selector = 0;
		
		if(selector < 0)
			selector = 11;
		
		switch(selector)
		{
		case 0:
			sWidth = 640;
			sHeight = 480;
			break;
		
		case 1:
			sWidth = 800;
			sHeight = 600;
			break;
		
		case 2:
			sWidth = 1024;
			sHeight = 768;
			break;
		
		case 3:
			sWidth = 1152;
			sHeight = 864;
			break;
		
		case 4:
			sWidth = 1280;
			sHeight = 720;
			break;
			
		case 5:
			sWidth = 1280;
			sHeight = 768;
			break;
			
		case 6:
			sWidth = 1280;
			sHeight = 1024;
			break;
			
		case 7:
			sWidth = 1366;
			sHeight = 768;
			break;
			
		case 8:
			sWidth = 1440;
			sHeight = 900;
			break;
			
		case 9:
			sWidth = 1680;
			sHeight = 1050;
			break;
			
		case 10:
			sWidth = 1920;
			sHeight = 1080;
			break;
			
		// With "Default" chosen, Save stores the current resolution as Width and Height.
		case 11:
			sWidth = Screen.currentResolution.width;
			sHeight = Screen.currentResolution.height;
			break;
		}
		
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label(new Rect(originalWidth / 3.0f - 30, 425 + offset, 200, 60), "Fullscreen");
		toggleFullscreen = GUI.Toggle(new Rect(originalWidth / 2.0f + 40, 432 + offset, 25,25), toggleFullscreen, string.Empty);
		
		GUI.Label(new Rect(originalWidth / 3.0f - 30, 500 + offset, 200, 60), "Lighting");
		toggleLights = GUI.Toggle(new Rect(originalWidth / 2.0f + 40, 507 + offset, 25, 25), toggleLights, string.Empty);		
		
			if(GUI.Button(new Rect(originalWidth / 3.0f + 75, 575 + offset, 120, 30), "Save")) //save
			{
				QualitySettings.SetQualityLevel(qualityLevel);
				
				GameObject.Find("SFX").GetComponent<AudioSource>().volume = masterVolume;
				GameObject.Find ("Music").GetComponent<AudioSource>().volume = masterVolume;
				
				
				// Only a chosen preset changes the resolution. Otherwise only the fullscreen mode
				// is applied, so the current size is kept.
				if(switchRes) 
				{
					Screen.SetResolution(sWidth, sHeight, toggleFullscreen);
					switchRes = false;
				}	
				else	
					Screen.fullScreen = toggleFullscreen;
				
				int isFull = 0;
				if(toggleFullscreen)
					isFull = 1;
				if(!toggleFullscreen)
					isFull = 0;
					

				
				#region Lighting
				int lightOn = 0;
				
				if(toggleLights)
					lightOn = 1;
				if(!toggleLights)
					lightOn = 0;
				#endregion				
				
				// Every key that Awake reads is written here, so the check for "Quality Level"
				// finds a complete set on the next launch.
				PlayerPrefs.SetInt("Lights", lightOn);
				PlayerPrefs.SetInt("Sensitivity", sensitivity);
				PlayerPrefs.SetInt("Quality Level", qualityLevel);
				PlayerPrefs.SetFloat("Volume", masterVolume);
				PlayerPrefs.SetInt("Full", isFull);
				PlayerPrefs.SetInt("Width", sWidth);
				PlayerPrefs.SetInt("Height", sHeight);
				
				currentState = menuStates.Main;
			}
			// Cancel resets the resolution choice to Default. Slider and toggle values changed on
			// this screen stay in the fields but are neither applied nor saved.
			if(GUI.Button(new Rect(originalWidth / 2.0f + 30 , 575 + offset, 120, 30), "Cancel"))
			{
				currentState = menuStates.Main;
				switchRes = false;
				selector = 11;
				
			}
			
		#endregion				
	}
	void CheckKeys()//checks for pressed escape key for scape from menus
	{
		switch(currentState)
		{
		case menuStates.Main:
			break;
			
		case menuStates.Credits:
			if(Input.GetKeyDown(KeyCode.Escape))
				currentState = menuStates.Main;
			break;
			
		case menuStates.Options:
			// Escape leaves the options screen without resetting selector, unlike Cancel, so a
			// chosen preset is still shown on the next visit.
			if(Input.GetKeyDown(KeyCode.Escape))
				currentState = menuStates.Main;
			break;
			
		default:
			currentState = menuStates.Main;
			break;
		}
	}
}
