/*
 * Builds a dungeon of cubes from a seed typed or rolled in an on-screen form. OnGUI reads the size
 * and seed fields; Create Level hashes the seed into Unity's random seed, then calls Generate.
 * Generate fills a square int grid (1 wall, 0 floor, 2 spawn), scatters rooms over 5-by-5 cells,
 * joins each room to the one before it by a corridor, and hands the grid to PlaceObjects to spawn
 * the cubes and player. Restart clears those objects and shows the form again, and Start calls it
 * first so no level exists until Create Level is pressed.
 */
using UnityEngine;

public class DunGenBackUp : MonoBehaviour {
    /// <summary>
    /// Cell of the spawn marker from the last Generate; PlaceObjects reads it only for logging.
    /// </summary>
    public int Xtest;
    public int Ytest;
    string seed;
    private int FinalSeed;
    /// <summary>
    /// Holds the 1 to 3 choice from the size field until Generate rewrites it as a side length of
    /// 15, 30 or 45.
    /// </summary>
    private int DunSize;
    private string SizeIn;
    /// <summary>
    /// True while the setup fields are drawn; Restart sets it and Create Level clears it.
    /// </summary>
    private bool showGUI;
    public GameObject WallCube;
    public GameObject FloorCube;
    public GameObject PlayerPrefab;
    /// <summary>
    /// Wall materials; each wall cube gets one picked at random.
    /// </summary>
    public Material[] mat;

    // Use this for initialization
    void Start () {
        seed = "Type seed here";
        SizeIn = "1";
        Restart();
    }

    // Update is called once per frame
    void Update () {
    }

    void OnGUI() {
        // Drawn on every GUI pass, even while a level is up, so the player can tear the level down
        // and return to the form.
        if (GUI.Button(new Rect(Screen.width / 20-80 , 20 ,200, 60), "Restart")){
            Debug.Log("Clicked restart");
            Restart();
        }
        if (showGUI) {
            SizeIn = GUI.TextField(new Rect(Screen.width/2-100, 15, 200, 40), SizeIn);
            // A failed parse leaves DunSize at 0, which the clamp turns into 1; so "abc" gives the
            // smallest map and "7" the largest.
            int.TryParse(SizeIn, out DunSize);
            if (DunSize > 3) {
                DunSize = 3;
            } else if (DunSize < 1) {
                DunSize = 1;
            }
            // The field is redrawn from seed on every pass, so storing its result is what keeps
            // the player's typing.
            string seedtmp = GUI.TextField (new Rect (Screen.width / 2-100, 70, 200, 40), seed);
            seed = seedtmp;
            if (GUI.Button (new Rect (Screen.width/2-100, 125, 200, 40), "Random Seed")) {
                Debug.Log("Clicked random");
                // Reseeds Unity's generator from each clock field in turn and multiplies one draw
                // per field, plus the year; int draws exclude their upper bound, so the largest
                // product, 59*59*59*31*11*year*11, stays far inside a long. Create Level reseeds
                // from the hash, so this generator state does not reach the layout.
                long seedTime = 1;
                Random.seed = System.DateTime.Now.Millisecond;
                seedTime = seedTime * Random.Range(1, 60);
                Random.seed = System.DateTime.Now.Second;
                seedTime = seedTime * Random.Range(1, 60);
                Random.seed = System.DateTime.Now.Minute;
                seedTime = seedTime * Random.Range(1, 60);
                Random.seed = System.DateTime.Now.Day;
                seedTime = seedTime * Random.Range(1, 32);
                Random.seed = System.DateTime.Now.Month;
                seedTime = seedTime * Random.Range(1, 12);
                seedTime = seedTime * System.DateTime.Now.Year;
                Random.seed = System.DateTime.Now.Hour;
                seedTime = seedTime * Random.Range(1, 12);
                seed = seedTime.ToString();
            }
            if (GUI.Button (new Rect (Screen.width / 2-100, 180, 200, 40), "Create Level")) {
                Debug.Log("Clicked start");
                seed = seedtmp;
                //MD5 HASH
                string hashedValue;
                System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(seed);
                
                bytes = provider.ComputeHash(bytes);
                
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                
                foreach (byte b in bytes){
                    strBuilder.Append(b.ToString("x2").ToLower());
                }
                
                hashedValue = strBuilder.ToString();
                
                // Keeps the first five lowercase hex digits of the MD5 digest; the loop below
                // drops the first of them.
                string HashTmp = hashedValue[0].ToString() + hashedValue[1].ToString() + hashedValue[2].ToString() + hashedValue[3].ToString() + hashedValue[4].ToString();   
                string Converted = string.Empty;
                
                // Each remaining hex digit becomes its decimal character code, so the digits 3, a,
                // 0, f give 51, 97, 48 and 102, and Converted reads "519748102".
                foreach (char c in HashTmp.Substring(1)){
                    int AsciiVal = c;
                    Converted += AsciiVal.ToString();
                }
                
                // Four codes give 8 to 12 digits, which fit a long; its low 32 bits become
                // FinalSeed.
                FinalSeed = (int)long.Parse(Converted);
                // Seeding right before Generate means the same seed text and size rebuild the same
                // layout, since Generate and PlaceObjects draw their random values in a fixed
                // order.
                Random.seed = FinalSeed;
                Generate();
                showGUI = false;
            }
        }
    }
    void Generate () {
        Debug.Log("---Generate---");
        
        Debug.Log(":");
        Debug.Log("Seed is: " + seed);
        Debug.Log("Random.Seed is: " + Random.seed);
        Debug.Log(":");
        
        Debug.Log("DunSize: " + DunSize);     
        // Turns the 1 to 3 choice into a side length; DunSize keeps that length, which the limits
        // below compare against 15, 30 and 45.
        switch (DunSize) {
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
        
        int sizex = DunSize;
        int sizey = DunSize;
        
        // Every cell starts as 1 (wall); carving sets floor cells to 0 and the spawn centre to 2.
        int[][] maze = new int[sizex][];
        for(int i = 0; i < maze.GetLength(0); i++) {
            maze[i] = new int[sizey];
            for(int j = 0; j < maze.GetLength(0) ; j++) {
                maze[i][j] = 1;
            }
        }
        
        int ROOM_MIN_SIZE = 2;
        int ROOM_MAX_SIZE;
        
        int MIN_CELL = 3;
        int MAX_CELL;
        
        // Exclusive upper limits for room sides and room count by map size; a 30 map gets sides of
        // 2 to 9 and 3 to 20 rooms.
        if (DunSize == 15) {
            ROOM_MAX_SIZE =   5;
            MAX_CELL      =   9;
        } else if (DunSize == 30) {
            ROOM_MAX_SIZE =  10;
            MAX_CELL      =  21;
        } else if (DunSize == 45) {
            ROOM_MAX_SIZE = 15;
            MAX_CELL      = 36;
        } else {
            ROOM_MAX_SIZE = 15;
            MAX_CELL      = 28;
        }
        
        int NUMCELLS = Random.Range(MIN_CELL, MAX_CELL);
        int[][] rooms = new int[NUMCELLS][];
        // Each room row holds width, height, and x and y offsets of 0 to 3 that are added to its
        // cell's corner.
        for (int i = 0; i < rooms.GetLength(0); i ++){
            rooms[i] = new int[4];
            
            rooms[i][0] = Random.Range(ROOM_MIN_SIZE, ROOM_MAX_SIZE);
            rooms[i][1] = Random.Range(ROOM_MIN_SIZE, ROOM_MAX_SIZE);
            rooms[i][2] = Random.Range(0, 4);
            rooms[i][3] = Random.Range(0, 4);
        }      
        
        int DIMENTION;        
        // The map is split into 5-by-5 cells: 3, 6 or 9 per side, so 9, 36 or 81 cells, each more
        // than the largest room count that size can draw (8, 20 or 35).
        DIMENTION = DunSize / 5;
        
        int GRID_SIZE = DIMENTION * DIMENTION;
        
        int k = 0;
        int[] grid = new int[GRID_SIZE];
        // Slots below NUMCELLS get their own index as a room number and the rest get -1 for an
        // empty cell; with 5 rooms on a 15 map the grid starts as 0,1,2,3,4,-1,-1,-1,-1.
        for(int i = 0; i < GRID_SIZE; i ++){
            if (k < NUMCELLS) {
                grid[i] = i; 
            }else {
                grid[i] = -1;
            }
            k ++;    
        }
        
        int temp;
        int random_index;
        // Swaps each slot with a randomly chosen one, which scatters the room numbers over the
        // cells while each number still appears exactly once.
        for (int i = 0; i < GRID_SIZE; i ++) {
            random_index = Random.Range(0, grid.GetLength(0));
            temp = grid[i];
            grid[i] = grid[random_index];
            grid[random_index] = temp;
        }
        
        k = 0;
        int x, y;
        
        int pre_x = -1;
        int pre_y = -1;
        // The start of the last level may lie past this map; the logs below read it first.
        Xtest = 0;
        Ytest = 0;
        
        int l;
        int x1, y1, x2, y2;
        
        int grid_k;
        
        // Walks the cells row by row; each occupied cell carves its room, joins it to the previous
        // room and, for room 0, marks the spawn.
        for (int i = 0; i < DIMENTION; i ++) {
            for (int j = 0; j < DIMENTION; j ++) {
                if (grid[k] != -1) {
                    grid_k = grid[k];
                    // The room centre is the cell corner plus the room's offsets, so cell (2,1)
                    // with offsets 3 and 0 centres at (13,5).
                    x = i * 5;
                    y = j * 5;
                    x += rooms[grid_k][2];
                    y += rooms[grid_k][3];
                    
                    // Odd sides sit evenly around the centre; even sides start half a side before
                    // it. A width of 5 or of 4 at x = 13 both start at 11.
                    if (rooms[grid_k][0] % 2 == 1){
                        x1 = x - (rooms[grid_k][0] - 1)/2;
                        x2 = x + (rooms[grid_k][0] - 1)/2;

                        y1 = y - (rooms[grid_k][1] - 1)/2;
                        y2 = y + (rooms[grid_k][1] - 1)/2;
                    } else {
                        x1 = x - rooms[grid_k][0]/2;
                        x2 = x + ((rooms[grid_k][0]/2) + 1);
                        
                        y1 = y - (rooms[grid_k][1]) / 2;
                        y2 = y + ((rooms[grid_k][1] / 2) + 1);                
                    }
                    // A room near the low edge starts at row or column 0 instead of a negative
                    // index.
                    if (x1 < 0){
                        x1 = 0;
                    }if (y1 < 0){
                        y1 = 0;
                    }
                    if (x2 > maze.GetLength(0)){
                        x2 = maze.GetLength(0);
                    }if (y2 > maze.GetLength(0)){
                        y2 = maze.GetLength(0);
                    }
                    
                    // Carves width by height cells from the clamped corner; cells past the far
                    // edge are skipped, so rooms at the border come out cut short.
                    for(int n = 0; n < rooms[grid_k][0]; n ++){
                        for(int m = 0; m < rooms[grid_k][1]; m ++){
                            if (x1 + n < maze.GetLength(0) && y1 + m < maze.GetLength(0)){
                                maze[x1 + n][y1 + m] = 0;
                            }
                        }
                    }  
                    // Joins this centre to the previous room's centre by an L-shaped corridor,
                    // with rand1 choosing which leg comes first; in each pair of loops only the
                    // one facing the right way runs. For (12,7) after (3,2) with rand1 0, x 12 to
                    // 4 on row 7 are cleared, then y 7 to 3 on column 3.
                    if (pre_x != -1 && pre_y != -1) {
                        int rand1 = Random.Range(0, 2);
                        if (rand1 == 0){
                            for (l = x; l > pre_x; l --) {
                                maze[l][y] = 0;
                            }
                            for (l = x; l < pre_x; l ++) {
                                maze[l][y] = 0;
                            }
                            for (l = y; l > pre_y; l --) {
                                maze[pre_x][l] = 0;
                            }
                            for (l = y; l < pre_y; l ++) {
                                maze[pre_x][l] = 0;
                            }
                        } else {
                            for (l = x; l > pre_x; l --) {
                                maze[l][pre_y] = 0;
                            }
                            for (l = x; l < pre_x; l ++) {
                                maze[l][pre_y] = 0;
                            }
                            for (l = y; l > pre_y; l --) {
                                maze[x][l] = 0;
                            }
                            for (l = y; l < pre_y; l ++) {
                                maze[x][l] = 0;
                            }
                        }
                    }
                    // Both start at -1, so the first occupied cell only records its centre and
                    // gets no corridor.
                    pre_x = x;
                    pre_y = y;
                    
                    
                    Debug.Log("x,y,grid[k]: " + x + " , " + y + " , " + grid[k]);
                    // Room number 0 sits in exactly one cell after the shuffle, so its centre is
                    // the one spawn marker.
                    if (grid[k] == 0){
                        maze[x][y] = 2;
                        Xtest = x;
                        Ytest = y;
                        Debug.Log("H = " + maze[x][y]);
                    } Debug.Log("1 tilemap[Xtest][YTest] = " + maze[Xtest][Ytest]);
                } Debug.Log("2 tilemap[Xtest][YTest] = " + maze[Xtest][Ytest]);
                k ++;
            }Debug.Log("3 tilemap[Xtest][YTest] = " + maze[Xtest][Ytest]);
        }
        Debug.Log("4 tilemap[Xtest][YTest] = " + maze[Xtest][Ytest]);
        // Objects are built only once the whole grid is carved, so each cell is spawned in its
        // final state.
        PlaceObjects(maze);
        
        
    }
        
    /// <summary>
    /// Turns each cell into objects at world (i, height, j): floor cubes one unit down, wall cubes
    /// at ground level with a random material, and for the spawn a floor cube plus the player four
    /// units up.
    /// </summary>
    void PlaceObjects(int[][] tilemap) {
        Debug.Log("---Place Objects---");
        Debug.Log("tilemap[Xtest][YTest] = " + tilemap[Xtest][Ytest]);
        for (int i = 0; i < tilemap.GetLength(0); i ++) {
            for (int j = 0; j < tilemap.GetLength(0); j ++) {
                if (tilemap[i][j] == 2) {
                    Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHHH " + tilemap[i][j]+ " i: " + i + " j: " + j);
                }
                switch (tilemap[i][j]) {
                    case 0:
                        int ran = Random.Range(0, mat.Length);
                        var go = Instantiate(FloorCube, new Vector3(i, -1, j), Quaternion.identity) as GameObject;
                        break;
                    case 1:
                        ran = Random.Range(0, mat.Length);
                        go = Instantiate(WallCube, new Vector3(i, 0, j), Quaternion.identity) as GameObject;
                        go.renderer.material = mat[ran];
                        break;      
                    case 2:
                        Debug.Log("setting spawn");
                        Instantiate(FloorCube, new Vector3(i, -1, j), Quaternion.identity);
                        Instantiate(PlayerPrefab, new Vector3(i, 4, j), Quaternion.identity);
                        break;
                    case 3:
                        break;
                }
            }
        }
    }
        
    /// <summary>
    /// Removes everything tagged wall, floor or Player and reopens the setup fields; objects
    /// without those tags stay in the scene.
    /// </summary>
    void Restart () {   
        Debug.Log("---Restart---");
        GameObject[] wall = GameObject.FindGameObjectsWithTag("wall");
        for (int i = 0; i < wall.GetLength(0); i ++) {
            Destroy(wall[i]);
        }
        GameObject[] floor = GameObject.FindGameObjectsWithTag("floor");
        for (int i = 0; i < floor.GetLength(0); i ++) {
            Destroy(floor[i]);
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) {
            Destroy(player.gameObject);
        }
        Debug.Log("destroyed objects");
        showGUI = true;
    }
}
