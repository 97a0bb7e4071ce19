/*
 * Runs the in-game pause and options menu with Unity's immediate-mode GUI, and shows a fading
 * level title. Awake loads saved settings from PlayerPrefs if they exist, and otherwise takes
 * defaults from the running game. Start finds the DunGen component on the Controller object, which
 * OnGUI needs for the title and the pause menu needs to reset the level. Update reads Escape to
 * move between the Game, Paused and Options states. OnGUI draws whichever screen currentState
 * names, scaled from a 1280x720 layout, and pausing stops Time.timeScale until the game is
 * resumed.
 */
using UnityEngine;
using System.Collections;

public class myGUI : MonoBehaviour
{
    /// <summary>
    /// Vertical shift, in layout units, added to every row of the options screen below its title.
    /// </summary>
    public int offset = 10;
    /// <summary>
    /// Index into the resolution list in DisplayOptions: 0 to 10 pick fixed sizes, and 11 means the
    /// desktop's current resolution, shown as Default.
    /// </summary>
    int selector = 11;
    int prevSelector = 11;
    public int sensitivity;

    public int qualityLevel;

    public bool toggleLights;

    public float sfxVolume;
    public float musicVolume;
    public float masterVolume;

    public bool toggleFullscreen;
    bool switchRes = false;

    /// <summary>
    /// The resolution that Save applies and stores; it starts as the desktop resolution, matching
    /// selector 11.
    /// </summary>
    int sHeight;
    int sWidth;

    public float yOffset = 60;
    public float buttonWidth = 200;
    public float buttonHeight = 50;

    /// <summary>
    /// Layout size that every GUI rectangle is written in; OnGUI scales it to the real window.
    /// </summary>
    public float originalWidth = 1280;
    public float originalHeight = 720;

    bool hitApply = false;

    /// <summary>
    /// Opacity of the level title, moved by Fade from 0 to 1 or from 1 to 0.
    /// </summary>
    float alpha = 1.0f;

    public Texture2D normalButton;
    public Texture2D hoverButton;
    public Texture2D normalBox;
    public Texture2D blackScreen;

    public GUISkin mySkin;

    gameStates currentState;
    Vector3 scale;

    bool fading = false;
    /// <summary>
    /// Counts passes started through RestartFade; while it is above zero the title is drawn, and
    /// Fade resets it to 0 after the second pass.
    /// </summary>
    int fadeStates = 0;

    DunGen DG;

    void Awake()
    {
        // The quality level key stands for the whole saved set, since Save writes all keys
        // together.
        if (PlayerPrefs.HasKey("Quality Level"))
        {
            qualityLevel = PlayerPrefs.GetInt("Quality Level");
            sensitivity = PlayerPrefs.GetInt("Sensitivity");

            QualitySettings.SetQualityLevel(qualityLevel);

            masterVolume = PlayerPrefs.GetFloat("Volume");
            // One master volume goes to both sources; the scene needs objects named SFX and Music
            // with an AudioSource, or these lookups throw.
            GameObject.Find("SFX").GetComponent<AudioSource>().volume = masterVolume;
            GameObject.Find("Music").GetComponent<AudioSource>().volume = masterVolume;

            int isFull = PlayerPrefs.GetInt("Full");
            
            // Values other than 0 or 1 leave toggleFullscreen at its Inspector value; the same
            // holds for Lights below.
            if (isFull == 0)
            {
                toggleFullscreen = false;
            }
            if (isFull == 1)
            {
                toggleFullscreen = true;
            }

            int lightOn = PlayerPrefs.GetInt("Lights");

            if (lightOn == 0)
            {
                toggleLights = false;
            }
            if (lightOn == 1)
            {
                toggleLights = true;
            }

            // The saved resolution is applied when its width or height differs, so a saved
            // 1280x1024 on a 1280x1080 screen is applied too.
            if (Screen.currentResolution.width != PlayerPrefs.GetInt("Width")
                || Screen.currentResolution.height != PlayerPrefs.GetInt("Height"))
            {
                Screen.SetResolution(PlayerPrefs.GetInt("Width"), PlayerPrefs.GetInt("Height"), toggleFullscreen);
            }
        }
        else
        {
            // No saved settings: defaults come from the running game, with sensitivity 6 and full
            // master volume.
            currentState = gameStates.Game;
            sensitivity = 6;
            qualityLevel = QualitySettings.GetQualityLevel();

            sfxVolume = GameObject.Find("SFX").GetComponent<AudioSource>().volume;
            musicVolume = GameObject.Find("Music").GetComponent<AudioSource>().volume;
            masterVolume = 1;

            toggleFullscreen = Screen.fullScreen;
        }
        // Both branches end with the desktop resolution as the selected size.
        sHeight = Screen.currentResolution.height;
        sWidth = Screen.currentResolution.width;
    }

    void Start()
    {
        currentState = gameStates.Game;
        // The scene must contain an object named Controller with a DunGen component, which OnGUI
        // and the Main Menu button use.
        DG = GameObject.Find("Controller").GetComponent<DunGen>();
    }



    /// <summary>
    /// With fadeOut false the title fades in; when that pass finishes, Fade calls this again with
    /// fadeOut true and 2 seconds to fade it out.
    /// </summary>
    public void RestartFade(float fTime, bool fadeOut)
    {
        //Coroutines cannot have retun values
        StartCoroutine(Fade(fTime, fadeOut));
        // The count goes up even when Fade exits at once because another pass is still running.
        fadeStates++;
    }
    IEnumerator Fade(float fadeTime, bool fadeOut)
    {
        //This is true if there are 2 coroutines running, because fading will be true once a coroutine is called
        if (fading)
            yield break;

        //When fading is true we can't call a coroutine
        fading = true;
        float t = 0.0f;
        while (t < 1.0f)
        {
            // Time.deltaTime is scaled, so the fade halts while the game is paused. Example:
            // fadeTime 2 at 60 frames per second adds about 0.0083 a frame, so t reaches 1 after
            // about 120 frames.
            t += Time.deltaTime / fadeTime;
            if (fadeOut == false)
                alpha = Mathf.Clamp01(t);
            if (fadeOut == true)
                alpha = Mathf.Clamp01(1 - t);
            
            yield return new WaitForSeconds(0);
        }
        fading = false;

        // After the first pass fadeStates is 1, so a 2 second fade-out follows; after that pass it
        // is 2 and is reset to 0, which hides the title.
        if(fadeStates < 2)
            RestartFade(2.0f, true);
        else
            fadeStates = 0; 
    }
    void Update()
    {
            CheckKeys();
    }
    void OnGUI()
    {
        GUI.skin = mySkin;

        // The button textures are written into the shared skin on every call, so the Inspector
        // textures replace the skin's own.
        GUI.skin.button.hover.background = hoverButton;
        GUI.skin.button.normal.background = normalButton;
        GUI.skin.button.active.background = hoverButton;

        // Example: a 1920x1080 window gives a scale of 1.5 on both axes, so a button at layout x
        // 540 is drawn at 810 pixels.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        var matrix = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        // Alpha is applied only to the title labels; the saved colour is put back before the menus
        // draw, so the menus stay opaque.
        Color guiColor = GUI.color;
            GUI.color = new Color(1, 1, 1, alpha);
        if (fadeStates > 0)
        {
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(originalWidth / 2 - 100, 200, 200, 150), "Level " + DG.LevelCounter);
            GUI.Label(new Rect(originalWidth / 2 - 200, 300, 400, 150), "Find the rabbit hole");
        }
            GUI.color = guiColor;


        switch (currentState)
        {
            case gameStates.Game:
                break;

            case gameStates.Paused:
                DisplayPaused();
                break;

            case gameStates.Options:
                DisplayOptions();
                break;

            case gameStates.Exit:
                break;

            default:
                break;
        }
        // Restores the matrix so later GUI code in other components is not scaled.
        GUI.matrix = matrix;
    }
    void DisplayPaused()
    {
        GUI.skin.label.fontSize = 48;
        // The full-screen texture is drawn before the "Paused" label, which shows over it.
        GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), blackScreen, ScaleMode.StretchToFill);

        GUI.Label(new Rect(originalWidth / 2 - 100, 100, 200, 100), "Paused");

        // The three buttons are stacked around the centre: with the defaults their tops sit at
        // 300, 360 and 420.
        if (GUI.Button(new Rect(originalWidth / 2 - buttonWidth / 2, originalHeight / 2 - yOffset, buttonWidth, buttonHeight), "Resume"))
        {
            Time.timeScale = 1;
            currentState = gameStates.Game;
        }

        if (GUI.Button(new Rect(originalWidth / 2 - buttonWidth / 2, originalHeight / 2, buttonWidth, buttonHeight), "Options"))
        {
            // Time stays stopped while the options screen is open.
            Time.timeScale = 0;
            currentState = gameStates.Options;
        }

        if (GUI.Button(new Rect(originalWidth / 2 - buttonWidth / 2, originalHeight / 2 + yOffset, buttonWidth, buttonHeight), "Main Menu"))
        {
            Time.timeScale = 1;
            // The level count is zeroed before the Mainmenu scene loads, and time is resumed first
            // so the new scene does not start frozen.
            DG.LevelCounter = 0;
            Application.LoadLevel("Mainmenu");
        }
    }
    public void DisplayOptions()
    {
        GUI.skin.label.fontSize = 48;
        GUI.skin.button.fontSize = 24;
        GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), blackScreen, ScaleMode.StretchToFill);

        GUI.Label(new Rect(originalWidth / 2 - 100, 60, 220, 75), "Options");

        
        GUI.skin.label.fontSize = 24;
        GUI.skin.label.alignment = TextAnchor.UpperRight;
        GUI.skin.button.alignment = TextAnchor.UpperCenter;

        GUI.Label(new Rect(originalWidth / 3 - 130, 125 + offset, 300, 60), "Mouse Sensitivity");
        // The cast truncates, so a slider at 5.9 stores 5; the quality slider below works the same
        // way.
        sensitivity = (int)GUI.HorizontalSlider(new Rect(originalWidth / 2 + 45, 135 + offset, 200, 50), sensitivity, 1, 10);

        GUI.Label(new Rect(originalWidth / 3 - 30, 200 + offset, 200, 60), "Volume");
        masterVolume = GUI.HorizontalSlider(new Rect(originalWidth / 2 + 45, 210 + offset, 200, 50), masterVolume, 0, 1);

        GUI.Label(new Rect(originalWidth / 3 - 30, 275 + offset, 200, 60), "Graphics");
        qualityLevel = (int)GUI.HorizontalSlider(new Rect(originalWidth / 2 + 45, 285 + offset, 200, 50), qualityLevel, 0, 5);
        GUI.Label(new Rect(originalWidth / 3 - 30, 350 + offset, 200, 60), "Resolution");
        // Any choice other than Default marks the resolution for Save to apply.
        if (selector != 11)
        {
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(originalWidth / 2 + 45, 360 + offset, 200, 60), sWidth + "x" + sHeight);

            switchRes = true;
        }
        else
        {
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(originalWidth / 2 + 45, 360 + offset, 200, 60), "Default");

            switchRes = false;
        }
        if (hitApply)
        {
            GUI.Label(new Rect(originalWidth / 2 - 200, 600, 400, 150), "Hit APPLY to save your resolution.");
        }

        if (GUI.Button(new Rect(originalWidth / 2 + 35, 360 + offset, 32, 30), "-"))
        {
            selector -= 1;
        }
        if (GUI.Button(new Rect(originalWidth / 2 + 225, 356 + offset, 32, 30), "+"))
        {
            selector += 1;
        }


        // Wraps the selection: pressing + at 11 gives 12, which wraps to 0 (640x480), and pressing
        // - at 0 gives -1, which wraps to 11 (Default).
        if (selector > 11)
        {
            selector = 0;
        }
        if (selector < 0)
        {
            selector = 11;
        }

        switch (selector)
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

            // Default reads the desktop resolution again on every call.
            case 11:
                sWidth = Screen.currentResolution.width;
                sHeight = Screen.currentResolution.height;
                break;

            default:
                break;
        }

        GUI.skin.label.alignment = TextAnchor.UpperRight;
        GUI.Label(new Rect(originalWidth / 3 - 30, 425 + offset, 200, 60), "Fullscreen");
        toggleFullscreen = GUI.Toggle(new Rect(originalWidth / 2 + 40, 432 + offset, 25, 25), toggleFullscreen, string.Empty);

        GUI.Label(new Rect(originalWidth / 3 - 30, 500 + offset, 200, 60), "Lighting");
        toggleLights = GUI.Toggle(new Rect(originalWidth / 2 + 40, 507 + offset, 25, 25), toggleLights, string.Empty);

        if (GUI.Button(new Rect(originalWidth / 3 + 75, 575 + offset, 120, 30), "Save"))
        {
            QualitySettings.SetQualityLevel(qualityLevel);

            GameObject.Find("SFX").GetComponent<AudioSource>().volume = masterVolume;
            GameObject.Find("Music").GetComponent<AudioSource>().volume = masterVolume;

            // With Default chosen only the fullscreen flag changes, and the resolution stays as it
            // is.
            if (switchRes)
            {
                Screen.SetResolution(sWidth, sHeight, toggleFullscreen);
                switchRes = false;
            }
            else
                Screen.fullScreen = toggleFullscreen;

            int isFull;

            if (toggleFullscreen)
            {
                isFull = 1;
            }
            else
            {
                isFull = 0;
            }

            int lightOn;

            if (toggleLights)
            {
                lightOn = 1;
            }
            else
            {
                lightOn = 0;
            }

            PlayerPrefs.SetInt("Lights", lightOn);
            PlayerPrefs.SetInt("Sensitivity", sensitivity);
            PlayerPrefs.SetInt("Quality Level", qualityLevel);
            PlayerPrefs.SetFloat("Volume", masterVolume);
            PlayerPrefs.SetInt("Full", isFull);
            // Width and Height are written even for Default, as the desktop size; Awake compares
            // them with the screen on the next start.
            PlayerPrefs.SetInt("Width", sWidth);
            PlayerPrefs.SetInt("Height", sHeight);

            // Goes back to the pause screen with time still stopped.
            currentState = gameStates.Paused;
        }
        // Cancel sets the selection back to Default. Slider and toggle edits stay in these fields,
        // neither applied nor saved, and show again the next time Options opens.
        if (GUI.Button(new Rect(originalWidth / 2 + 30, 575 + offset, 120, 30), "Cancel"))
        {
            currentState = gameStates.Paused;
            switchRes = false;

            selector = 11;
        }


    }
    void CheckKeys()
        {
        // Escape moves Game to Paused, Paused back to Game, and Options back to Paused, setting
        // timeScale to match each state; in Exit it loads scene index 1.
        switch(currentState)
            {
            case gameStates.Game:
                if(Input.GetKeyDown(KeyCode.Escape))
                    {
                    currentState = gameStates.Paused;
                    Time.timeScale = 0;
                    }
                break;

            case gameStates.Paused:
                if(Input.GetKeyDown(KeyCode.Escape))
                    {
                    Time.timeScale = 1;
                    currentState = gameStates.Game;
                    }
                break;

            case gameStates.Options:
                if (Input.GetKeyDown(KeyCode.Escape))
                    {
                    Time.timeScale = 0;
                    currentState = gameStates.Paused;
                    }
                break;

            case gameStates.Exit:
                if(Input.GetKeyDown(KeyCode.Escape))
                    {
                    Application.LoadLevel(1);
                    }
                break;
            default:
                currentState = gameStates.Game;
                break;
            }    
    }
    /// <summary>
    /// The screens OnGUI and CheckKeys switch on; the Game and Exit states draw no menu.
    /// </summary>
    enum gameStates
    {
        Game,
        Paused,
        Options,
        Exit
    }

}
