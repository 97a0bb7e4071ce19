using UnityEngine;

public class DunGen : MonoBehaviour 
{	// Setup
	public GameObject WallCube;
	public GameObject FloorCube;
	public GameObject PlayerPrefab;
	public GameObject Ceiling;
	public GameObject EndCube;
	public GameObject EndTrigger;
    //Puzzles booleans	
	public bool[] PuzzleBools;
	public Material[] mat;
	public bool turnOnLights = true;
	public bool turnOnPrompt;
	
	private int RunCounter;
	public int LevelCounter;
	public int PitFreq;
	public int IDEnd;
	
	public int mode;	//1 is campaign, 2 is manual seed, 3 is endless mode, 
	public int ran;
	private string seed;	//the seed for the world
	private int FinalSeed;	//used as basis for randomising world
	private int DunSize;	//Dungeon size
	private string SizeIn;	//Takes the string input from size box
	private bool showGUI;
	private bool showGUI2;

	private GameObject music;
	private GameObject sound;
	private myGUI my;
	
	void Awake()
	{
		if (PlayerPrefs.HasKey("Lights"))
		{
			int lightSwitch = PlayerPrefs.GetInt("Lights");
			if (lightSwitch == 0)
				turnOnLights = false;
			if (lightSwitch == 1)
				turnOnLights = true;
		}
	}
	
	void Start() 
	{
		LevelCounter = 0;
		mode = 2;
		RunCounter = 0;
		// Eight slots, one per end block ID.
		PuzzleBools = new bool[8];
		for (int i = 0; i< PuzzleBools.Length; i++)
		{
			PuzzleBools[i] = false;
		}
		seed = "Type seed here";
		SizeIn = "1";	//Default size
		
		// Restart(2) clears leftover objects and opens the mode menu.
		Restart(2); //as soon as scene loads and destroys existing boxes build new level
		music = GameObject.Find("Music");
		sound = GameObject.Find("SFX");
		my = gameObject.GetComponent<myGUI>();
	}
	
	void Update()
	{
		//Attaches a global boolean status to each bool in the unlock bool list by referencing end blocks by name and ID no. 
		GameObject[] EndCubes = GameObject.FindGameObjectsWithTag("EndWall");
		foreach (GameObject cube in EndCubes)
		PuzzleBools[cube.GetComponent<EndID>().ID] = cube.GetComponent<EndID>().Unlocked;
	}
	
	void OnGUI()
	{
		//To make the Seed Box, you need seed and a button.
		//Seed box takes inpout from string seed and outputs name to the same string box
		if (showGUI)
		{
		
			
			SizeIn = GUI.TextField (new Rect (Screen.width / 2 - 100, 15, 200, 40), SizeIn);
			// A non-number leaves DunSize at 0, which the clamp below lifts to 1.
			int.TryParse(SizeIn, out DunSize);
			if (DunSize > 3)
				DunSize = 3;
			else if (DunSize < 1)
				DunSize = 1;
			
			string input = GUI.TextField(new Rect(Screen.width/2-100, 70, 200, 40), seed);
			seed = input;

			//to make the button
			//Pressing the button generates a seed based on the date.
			
			if(GUI.Button(new Rect(Screen.width/2-100,125,200,40), "Random Seed")) {
				long num = 1;
				//System.DateTime.now returns the system datetime at that moment in time.
				//Random.seed() initializes the global seed therefore the system when the script
				//executes rather than when the game starts
				Random.seed = System.DateTime.Now.Millisecond;
				num *= Random.Range(1,60);
				Random.seed = System.DateTime.Now.Second;
				num *= Random.Range(1,60);
				Random.seed = System.DateTime.Now.Minute;
				num *= Random.Range(1,60);
				Random.seed = System.DateTime.Now.Day;
				num *= Random.Range(1,32);
				Random.seed = System.DateTime.Now.Month;
				num *= Random.Range(1,12);
				num *= System.DateTime.Now.Year;
				Random.seed = System.DateTime.Now.Hour;
				num *= Random.Range(1,12);
				//after getting a crazy long double number from DT to the sec with ms perc
				//convert to string and change the displayed text to that seed.
				seed = num.ToString();
			}
			
			//button only for a manual seed that is randomized with an MD5 hash digest
			if(GUI.Button(new Rect(Screen.width/2-100,180,200,40), "Create Level")) {
				Debug.Log("Clicked start");
				
				seed = input;
				
				string hash;

			    //turn the string in a md5 hash via C#'s Security library
				//generates a base 16 output
				var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
				var bytes = System.Text.Encoding.UTF8.GetBytes(seed);
				bytes = md5.ComputeHash(bytes);
				var sb = new System.Text.StringBuilder();
				foreach(byte b in bytes)
				sb.Append(b.ToString("x2").ToLower());
				hash = sb.ToString();
				
				//Take the first five digits of the hash and convert into int via byte value. In other words,
				//take the chars and convert them to their character codes. 
				string cut = hash[0].ToString() + hash[1].ToString() + hash[2].ToString() + hash[3].ToString() + hash[4].ToString();
				string numbers = System.String.Empty;
				foreach(char c in cut.Substring(1))
				{
					int value = c;
					numbers += value.ToString();
				}
				// Same seed text always yields the same FinalSeed, so the level can be rebuilt
				// from the text.
				FinalSeed = (int)long.Parse(numbers);
				
				//Call the sudo random generator properties of Unity to set its seed via the seed property
				Random.seed = FinalSeed;
				
				Generate();
				showGUI = false;
			}
		
		}
		
		//GUI's for the possible game modes
		if (showGUI2)
		{
			// With the prompt turned off, campaign mode starts at once without showing the mode
			// buttons.
			if (!turnOnPrompt)
			{
				mode = 1;
				RandomSeed();
				DunSize = 1;
				Generate();
				showGUI2 = false;
			}
			if(GUI.Button(new Rect(Screen.width/2-100,125,200,40), "Campaign Mode")) 
			{
				mode =1;
				//start fresh every level
				RandomSeed();
				DunSize = 1;
				Generate();
				showGUI2 = false;
			}
			
			if(GUI.Button(new Rect(Screen.width/2-100,180,200,40), "Single Map Manual Seed")) 
			{
				mode =2;
				//start from seed settings
				showGUI = true;
				showGUI2 = false;
			}
			
			if(GUI.Button(new Rect(Screen.width/2-100,235,200,40), "Endless Mode")) 
			{
				mode =3;
				//start fresh every level
				RandomSeed();
				DunSize = 1;
				Generate();
				showGUI2 = false;
			}
		}
	}
	
	//We are looking for a 2D array of Integers to open the door to a multi-dimensional grid world.
	//tilemap[i][j] = 0 is floor
	//tilemap[i][j] = 1 is rock
	//tilemap[i][j] = 2 is spawner floor
	
	//objectmap[i][j] = 0 is nothing
	//objectmap[i][j] = 1 is player start
	//objectmap[i][j] = 2 is end of the level, the Clock
	//objectmap[i][j] = 3 is trigger tiles
	
	void Generate() 
	{	
		//Adjust the music playing for the levels
		if(mode == 1)
		{
			//Advance the level variable to allow for microlevel changes
			LevelCounter++;
			// The level counter advances only in campaign mode.
			my.RestartFade(3, false);
			
		}
		music.GetComponent<AudioSource>().Stop();		//Restarts the music to allow for new game from each overworld
		
		Debug.Log("---Generate---");
		Debug.Log(":");
		Debug.Log("Seed is: " + seed);

		//Spawn spawn position
		Vector2[] XYspawn = new Vector2[2];
		//End colliders
		Vector2[] XYpits = new Vector2[2];
		
		Debug.Log("Random.Seed is: " + Random.seed);
		Debug.Log(":");
		Debug.Log("DunSize: " + DunSize);
		// The 1..3 size choice is replaced here by the real map width in tiles; other values fall
		// back to 15.
		switch (DunSize)
		{
			case 1:
				DunSize = 15;
				break;
			case 2:
				DunSize = 30;
				break;
			case 3:
				DunSize = 45;
				break;
			default:
				DunSize = 15;
				break;
		}
		Debug.Log("DunSize: " + DunSize);
		
		int RectRowNum= DunSize;
		int RectColNum = DunSize;
		//instantiate, get Column count
		int[][] tilemap = new int[RectRowNum][];
		for(var i=0;i<tilemap.GetLength(0);i++){
			//instantiate, get row count, store values first rock
			tilemap[i] = new int[RectColNum];
			for(var j=0;j<tilemap.GetLength(0);j++){
				tilemap[i][j] = 1;	//rock
			}
		}
		
		//Instantiate the number of cells and set all to 0
		int[][] objectmap = new int[RectRowNum][];
		for(var i=0;i<objectmap.GetLength(0);i++){
			objectmap[i] = new int[RectColNum];
			for(var j=0;j<objectmap.GetLength(0);j++){
				objectmap[i][j] = 0;
			}
		}
		
		
		//rows of padding
		int minPad = 3;
		int maxPad;
		
		//number of rooms 
		int minRooms = 3;
		int maxRooms;
		
		//ranges the padding will occur on 
		int minRan = 0;
		int maxRan = 4;
		//random number of max padding
		
		//create table of padding and random
		//Each case
		if (DunSize == 15){
			maxPad = 5;
			maxRooms = 9;
			}
		else if (DunSize == 30) {
			maxPad = 10;
			maxRooms = 21;
			}
		else if (DunSize == 45) {
			maxPad = 15;
			maxRooms = 36;
			}
		else{
			maxPad = 15;
			maxRooms = 28;
		}
		//Generate rooms
		int amountRooms = Random.Range(minRooms, maxRooms);
		int[][] padTable = new int[amountRooms][];
		for (var i = 0; i < padTable.GetLength(0); i++)
		{
			//0 and 1 = Padding
			padTable[i] = new int[4];
			padTable[i][0] = Random.Range(minPad, maxPad);
			padTable[i][1] = Random.Range(minPad, maxPad);
			//2 and 3 = use for Random
			padTable[i][2] = Random.Range(minRan, maxRan);
			padTable[i][3] = Random.Range(minRan, maxRan);
		}
		
		//grid expected
		//number is the # of grid rows and columns we're use to setting everything up
		int number = DunSize / 5;//Change to get divisible by equal numbers as size increases
		int mnumber = number * number;
		//create grid randomly in n x n grid
		int CheckGrid = 0;
		// One slot per grid cell; the first amountRooms slots hold room ids and the rest hold -1
		// for empty cells.
		int[] grid = new int[mnumber];
		for (var i = 0; i < mnumber; i++)
		{
			if (CheckGrid < amountRooms){
				grid[i] = i;
			}
			else {
				grid[i] = -1;
			}
			CheckGrid++;
		}
		
		//shuffle the grid, seed expected if we want repeating puzzles
		for (var x = 0; x < mnumber; x++)
		{
			// Each slot swaps with any index in the whole array, so room ids 0..amountRooms-1 end
			// up spread over the grid cells; the result repeats only if Random.seed was set first.
			int oldRan = Random.Range(0, grid.GetLength(0));
			int oldGridX = grid[x];
			grid[x] = grid[oldRan];
			grid[oldRan] = oldGridX;
        }
		
		
		//Generate t  = tilemap
		int k = 0;
		int i2 = 0;
		int j2 = 0;
		int oldx = -1;
		int oldy = -1;
		int Gridx;
		//i index
		//n size
		for (var i = 0; i < number; i++)
		{
			for (var j = 0; j < number; j++)
			{
				if (grid[k] != -1){
				
					Gridx = grid[k];
					// Room centre is the cell corner plus a 0..3 offset from padTable, so centres
					// stay inside the map.
					i2 = i * 5;
					j2 = j * 5;

					i2 += padTable[Gridx][2];
					j2 += padTable[Gridx][3];

					//set length of room
					int xl;
					int xu;
					int yl;
					int yu;
					
					// Odd widths centre the room on i2; even widths extend one tile further on the
					// high side. Width 5 at i2 7 gives xl 5.
					if (padTable[Gridx][0] % 2 == 1)
					{
						xl = i2 - (padTable[Gridx][0] -1)/2;
						xu = i2 + (padTable[Gridx][0] -1)/2;
						yl = j2 - (padTable[Gridx][1] -1)/2;
						yu = j2 + (padTable[Gridx][1] -1)/2;
					}
					else
					{
						xl = i2 - (padTable[Gridx][0])/2;
						xu = i2 + (padTable[Gridx][0]/2 + 1);
						yl = j2 - (padTable[Gridx][1])/2;
						yu = j2 + (padTable[Gridx][1]/2 + 1);	
					}
					
					if(xl < 0)
					{
						xl = 0;
					}
					if(yl < 0)
					{
						yl = 0;
					}
					if (xu > tilemap.GetLength(0))
					{
						xu = tilemap.GetLength(0);
					}
					if(yu > tilemap.GetLength(0))
					{
						yu = tilemap.GetLength(0);
					}

					for (var x = 0; x < padTable[Gridx][0]; x++)
					{
						for (var y = 0; y < padTable[Gridx][1]; y++)
						{
							// Rooms near the far edge are clipped here because xl + x can pass the
							// map size.
							if(xl + x < tilemap.GetLength(0) && yl + y < tilemap.GetLength(0)){
								tilemap[xl + x][yl + y] = 0;
							}
						}
					}
					//Step 2 - Create a Corridor between each room.
					//Use the starting of the room as i2 and j2's x and y.
					//moving along the x axis
					
					//Also check if an old spot exists, meaning we can build from the old to new
					
					//choose x or y hallway
					if (oldx != -1 && oldy != -1)
					{
						int hway = Random.Range(0, 2);
						if(hway == 0)
						{
							for (var hLine = i2; hLine > oldx; hLine--)
							{
								tilemap[hLine][j2] = 0;
							}
							for (var hLine = i2; hLine < oldx; hLine++)
							{
								tilemap[hLine][j2] = 0;
							}
							//moving up and down the y
							for (var vLine = j2; vLine > oldy; vLine--)
							{
								tilemap[oldx][vLine] = 0;
							}
							for (var vLine = j2; vLine < oldy; vLine++)
							{
								tilemap[oldx][vLine] = 0;
							}
						}
						else
						{
							for (var hLine = i2; hLine > oldx; hLine--)
							{
								tilemap[hLine][oldy] = 0;
							}
							for (var hLine = i2; hLine < oldx; hLine++)
							{
								tilemap[hLine][oldy] = 0;
							}
							//moving up and down the y
							for (var vLine = j2; vLine > oldy; vLine--)
							{
								tilemap[i2][vLine] = 0;
							}
							for (var vLine = j2; vLine < oldy; vLine++)
							{
								tilemap[i2][vLine] = 0;
							}	
						}
					}
					
					
					// Remembered as the corridor start for the next room.
					oldx = i2;
					oldy = j2;
					//step 3
					//add the spawn and the exit at the room centers
					//and log the points in XYSpawn
					Debug.Log("x,y,grid[k]: " + i2 + " , " + j2 + " , " + grid[k]);

					// Room id 0 becomes the spawn and id 1 the exit; both always exist because
					// amountRooms is at least 3.
					if (grid[k] == 0)
					{
						tilemap[i2][j2] = 2;
						
						XYspawn[0].x = i2;
						XYspawn[0].y = j2;
						Debug.Log("H = " + tilemap[i2][j2]);
					}
					if (grid[k] == 1)
					{
						tilemap[i2][j2] = 2;
						XYspawn[1].x = i2;
						XYspawn[1].y = j2;
						Debug.Log("H = " + tilemap[i2][j2]);
					}
				}
				k++;
			}
		}
		k = 0;
		i2 = 0;
		j2 = 0;
		//step 4
		//spawn our pits, up to the programmer to decide what a pit is

			for (var i = 0; i < number; i++)
		{
			for (var j = 0; j < number; j++)
			{
				Debug.Log("K,Grid[K] " + k + " , " + grid[k]);
				if (grid[k] != -1){
				
					Gridx = grid[k];
					i2 = i * 5;
					j2 = j * 5;
					
					i2 += padTable[Gridx][2];
					j2 += padTable[Gridx][3];
				
					switch (grid[k])
					{
						case (-1):
						break;
						case 0:
							objectmap[i2][j2] = 1;
						break;
						case 1:
							objectmap[i2][j2] = 2;
						break;
						default:
						// Only a draw equal to DunSize*DunSize-1 places a trigger tile, so with
						// DunSize 15 and PitFreq 0 a room gets one with odds 1 in 225; raising
						// PitFreq toward DunSize*DunSize raises the odds.
						int ran2 = Random.Range(PitFreq, DunSize * DunSize);
							if (ran2 == DunSize * DunSize - 1)
							{
								objectmap[i2][j2] = 3;
							}
						break;
					}
				}
				k++;
			}
		}
		PlaceObjects(tilemap, objectmap, XYspawn, XYpits);
	}

	//places our objects based on the individual cells in our 2-d array, thanks to Unity's instantiate  tools
	void PlaceObjects(int[][] tilemap, int[][] objectmap, Vector2[] XYspawn, Vector2[] XYpits) 
	{
		Debug.Log("---Place Objects---");
		
		//Step 1
		//Put the spawn down
		tilemap[(int)XYspawn[0].x][(int)XYspawn[0].y] = 2;
		//Around the exit, set trigger tiles
		for (var i = (int)XYspawn[1].x - 1; i <= XYspawn[1].x + 1; i++)
		{
			for (var j = (int)XYspawn[1].y - 1; j <= XYspawn[1].y + 1; j++)
			{
				Debug.Log("Tilemap Error Point i,j: " + i + " , " + j);
				if (i >= 0 && i <= tilemap.Length && j >= 0 && j <= tilemap.Length)
				{
					tilemap[i][j] = 2;
					objectmap[i][j] = 3;
				}
			}
		}
		//and then put an End block in the center for now
		objectmap[(int)XYspawn[1].x][(int)XYspawn[1].y] = 2;
		
		// pick the palette and build the border walls
		ran = Random.Range(0, mat.Length);
		sound.GetComponent<Audio>().random(ran);
		for (int j = -1; j < DunSize; j++)
		{
			// Mathf.Repeat wraps ran-1..ran+1 into 0..11, so the mat array must hold at least 12
			// materials.
			int ranMove = (int) Mathf.Repeat(Random.Range(ran-1, ran+2),12);
			GameObject clone = Instantiate(Ceiling, new Vector3(j, 0f , -1f), Quaternion.identity) as GameObject;
			clone.renderer.material = mat[ranMove];
			clone = Instantiate(Ceiling, new Vector3(j, 0f , DunSize), Quaternion.identity) as GameObject;
			clone.renderer.material = mat[ranMove];
		}
		for (int j = -1; j < DunSize; j++)
		{
			int ranMove = (int) Mathf.Repeat(Random.Range(ran-1, ran+2),12);
			GameObject clone = Instantiate(Ceiling, new Vector3(-1f, 0f , j), Quaternion.identity) as GameObject;
			clone.renderer.material = mat[ranMove];
			clone = Instantiate(Ceiling, new Vector3(DunSize, 0f , j), Quaternion.identity) as GameObject;
			clone.renderer.material = mat[ranMove];
		}
		
		//Step 2
		//Instantiate "tilemap"
		for(var i=0;i<tilemap.GetLength(0);i++){
			for(var j=0;j<tilemap.GetLength(0);j++){
				switch (tilemap[i][j]) 
				{
				case 0:
					int ranMove = (int) Mathf.Repeat(Random.Range(ran-1, ran+2),12);
					GameObject clone = Instantiate(FloorCube, new Vector3(i, -1f , j), Quaternion.identity) as GameObject;
					clone.renderer.material = mat[ranMove];
					if (turnOnLights){
						Light lite = clone.AddComponent<Light>();
						lite.type = LightType.Point;
						lite.shadows = LightShadows.Hard;
						lite.range = 5;
						lite.color = Color.white;
					}
					clone = Instantiate(Ceiling, new Vector3(i, 1f , j), Quaternion.identity) as GameObject;
					clone.renderer.material = mat[ranMove];
					break;
				case 1:
					ranMove = (int) Mathf.Repeat(Random.Range(ran-1, ran+2),12);
					clone = Instantiate(Ceiling, new Vector3(i, 0f , j), Quaternion.identity) as GameObject;
					clone.renderer.material = mat[ranMove];
					break;
				case 2:
					break;
				case 3:
					break;
				}
			}
		}
		
		//STep 3
		//Instantiate "objectmap"
		//0 = none
		//1 = player start
		//2 = end
		//3 = trigger
		for(var i=0;i<objectmap.GetLength(0);i++){
			for(var j=0;j<objectmap.GetLength(0);j++){
				int ranMove = (int) Mathf.Repeat(Random.Range(ran-1, ran+2),12);
				switch (objectmap[i][j]) 
				{
				case (0):
					break;
				case 1:
					Debug.Log("setting spawn");
					GameObject clone = Instantiate(FloorCube, new Vector3(i, -1f , j), Quaternion.identity) as GameObject;
					clone.renderer.material.color = Color.white;
					if (turnOnLights){
						Light lite = clone.AddComponent<Light>();
						lite.type = LightType.Point;
						lite.shadows = LightShadows.Hard;
						lite.range = 5;
						lite.color = Color.white;
					}
					Instantiate(PlayerPrefab, new Vector3(i, 4f, j), Quaternion.identity);
					break;
				case 2:
					Debug.Log("setting End");
					Instantiate(EndTrigger, new Vector3(i, -4f, j), Quaternion.identity);
					break;
				case 3:
					clone = Instantiate(EndCube, new Vector3(i, -1f, j), Quaternion.identity) as GameObject;
					clone.renderer.material = mat[ranMove];
					// Offset by 6 so the end block's inverted material lands six palette steps
					// away from ran.
					clone.GetComponentInChildren<CubeInteract>().bakaRan = ran-6;
					// IDEnd gives each end block a unique index into PuzzleBools, which grows past
					// its 8 slots when a room adds a ninth block.
					clone.GetComponent<EndID>().ID = IDEnd;
					IDEnd++;
					if (IDEnd > PuzzleBools.Length) System.Array.Resize(ref PuzzleBools, IDEnd);
					if (turnOnLights){
						Light lite = clone.AddComponent<Light>();
						lite.type = LightType.Point;
						lite.shadows = LightShadows.Hard;
						lite.range = 5;
						lite.color = Color.white;
					}
					break;
				default:
					break;
			  	}
			}
		}
	}
	
	//Randomize the seed and ensure that the imput is a usable integer.
	void RandomSeed()
	{
		Debug.Log("random seed");
		long num = 1;
		//System.DateTime.now returns the system datetime at that moment in time.
		//Random.seed() initializes the global seed therefore the system when the script
		//executes rather than when the game starts
		Random.seed = System.DateTime.Now.Millisecond;
		num *= Random.Range(1,60);
		Random.seed = System.DateTime.Now.Second;
		num *= Random.Range(1,60);
		Random.seed = System.DateTime.Now.Minute;
		num *= Random.Range(1,60);
		Random.seed = System.DateTime.Now.Day;
		num *= Random.Range(1,32);
		Random.seed = System.DateTime.Now.Month;
		num *= Random.Range(1,12);
		num *= System.DateTime.Now.Year;
		Random.seed = System.DateTime.Now.Hour;
		num *= Random.Range(1,12);
		//after getting a crazy long double number from DT to the sec with ms perc
		//convert to string and change the displayed text to that seed.
		seed = num.ToString();
		
		//Convert the date to an acceptable int.
		string hash;

			    //turn the string in a md5 hash via C#'s Security library
				//generates a base 16 output
				var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
				var bytes = System.Text.Encoding.UTF8.GetBytes(seed);
				bytes = md5.ComputeHash(bytes);
				var sb = new System.Text.StringBuilder();
				foreach(byte b in bytes)
				sb.Append(b.ToString("x2").ToLower());
				hash = sb.ToString();
				
				//Take the first five digits of the hash and convert into int via byte value. In other words,
				//take the chars and convert them to their character codes. 
				string cut = hash[0].ToString() + hash[1].ToString() + hash[2].ToString() + hash[3].ToString() + hash[4].ToString();
				string numbers = System.String.Empty;
				foreach(char c in cut.Substring(1))
				{
					int value = c;
					numbers += value.ToString();
				}
				FinalSeed = (int)long.Parse(numbers);
				
				//Call the sudo random generator properties of Unity to set its seed via the seed property
				Random.seed = FinalSeed;
	}
	
	public void Restart (int mode) 
	{
		Debug.Log("---Restart---");
		Debug.Log("Restart: " + mode);
		// IDs restart at 0 for every new level before old blocks are destroyed.
		IDEnd = 0;
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("wall"); 
		for (var i = 0 ; i < gos.GetLength(0) ; i++)
		{
	    	if(gos[i] != null)
	    	{
	        	Destroy(gos[i]);      
	    	}
		}
		
		gos = GameObject.FindGameObjectsWithTag("floor"); 
		for (var i = 0 ; i < gos.GetLength(0) ; i++)
		{
	    	if(gos[i] != null)
	    	{
	        	Destroy(gos[i]);      
	    	}
		}
		
		gos = GameObject.FindGameObjectsWithTag("EndWall"); 
		for (var i = 0 ; i < gos.GetLength(0) ; i++)
		{
	    	if(gos[i] != null)
	    	{
	        	Destroy(gos[i]);      
	    	}
		}
		
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null)
		{
			Destroy(player.gameObject);
		}
		Debug.Log("destroyed objects");
		
		switch (mode)
		{
		case 0:
			showGUI = true;
			break;
		case 1:
			//start fresh every level
			if (RunCounter < 3)
			{
				DunSize = 1;
				RunCounter++;
				RandomSeed();
				Generate();
			}
			else if(RunCounter >= 3 && RunCounter < 6)
			{
				DunSize = 2;
				RunCounter++;
				RandomSeed();
				Generate();
			}
			else if(RunCounter >= 6)
			{
				showGUI2 = true;
				RunCounter = 0;
			}
			break;
		case 2:
			showGUI2 = true;
			break;
		case 3:
			//start fresh every level
			DunSize = Random.Range(1, 3);
			RandomSeed();
			Generate();	
			break;
		}
	}

}
