using UnityEngine;

public class Audio : MonoBehaviour 
{
	public int ID;	
	
	public AudioClip[] music;
	public AudioClip[] sound;
	public AudioClip[] SummerWalk;
	public AudioClip[] SpringWalk;
	public AudioClip[] FallWalk;
	public AudioClip[] WinterWalk;
	private int walkCounter;
	
	private int ran = -1;
	
	private bool isPaused;
	
	public enum Seasons {None, Summer, Spring, Fall, Winter};
	public Seasons currentSeason;
 	
	void Awake()
	{
		// Kept across scene loads so DunGen can find it by name and pass the palette index.
		DontDestroyOnLoad(gameObject);
	}
	
	public void random(int ra)
	{
		ran = ra;
	}
	
	void Start () 
	{
		currentSeason = Seasons.Fall;
	}
	
	void Update () 
	{
		if (ID==0)
		{
			// Palette index ran 0..11 maps to a season in blocks of three; -1 keeps the Fall set
			// in Start.
			if (ran >= 0 && ran <3)
				currentSeason = Seasons.Summer;
			if (ran >= 3 && ran <6)
				currentSeason = Seasons.Fall;
			if (ran >= 6 && ran <9)
				currentSeason = Seasons.Winter;
			if (ran >= 9 && ran <12)
				currentSeason = Seasons.Spring;
			
			// While time is stopped no footsteps start.
			if(Time.timeScale == 0)
			{
				isPaused = true;
			}
			if (Time.timeScale != 0)
			{
				isPaused = false;
			}
			if (!isPaused)
			{
				// Footsteps only play in scene index 2, the level scene.
				if (Application.loadedLevel == 2)	//player walk sound only in level scene
				{
					CheckKeys();		//update for player walking audio 
				}
			}
		}
	}
	
	void CheckKeys() 
	{
		//Play walking sounds 
		if( Input.GetButton("Horizontal") || Input.GetButton("Vertical"))
		{
				switch (currentSeason)
				{
					case Seasons.Summer:
					if (audio.isPlaying == false)		//only play if another sound is not already playing 
					{
						// The shared counter wraps per clip array, so switching season never reads
						// past the new array.
						if (walkCounter > SummerWalk.Length - 1)
						{
							walkCounter = 0;
						}
						audio.clip = SummerWalk[walkCounter];
						//changes the pitch scalar to speed up audio for summer 
						audio.pitch = 1.1f;
						audio.Play();
						walkCounter++;
					}
					break;
					
					case Seasons.Spring:
					if (audio.isPlaying == false)
					{
						if (walkCounter > SpringWalk.Length - 1)
						{
							walkCounter = 0;
						}
						audio.clip = SpringWalk[walkCounter];
						// Spring keeps whatever pitch the last season set.
						audio.Play();
						walkCounter++;
					}
					break;
					
					case Seasons.Fall:
					if (audio.isPlaying == false)
					{
						if (walkCounter > FallWalk.Length - 1)
						{
							walkCounter = 0;
						}
						audio.clip = FallWalk[walkCounter];
						//changes the pitch scalar to speed up audio for fall 
						audio.pitch = 1.3f;
						audio.Play();
						walkCounter++;
					}
					break;
					
					case Seasons.Winter:
					if (audio.isPlaying == false)
					{
						if (walkCounter > WinterWalk.Length - 1)
						{
							walkCounter = 0;
						}
						audio.clip = WinterWalk[walkCounter];
						//changes the pitch scalar to speed up audio for winter 
						audio.pitch = 1.3f;
						audio.Play();
						walkCounter++;
					}
					break;
				}
		}
	}
}
