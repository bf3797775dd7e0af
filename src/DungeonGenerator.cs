/*
 * Builds a random grid dungeon from room prefabs, then hands control to the player and the game
 * manager. Start reads the size and type, then a chain of coroutines runs in a fixed order.
 * GenerateDungeon1 fills the grid with rooms whose exits fit the rooms already placed,
 * GenerateDungeon2 fills gaps with single-exit rooms, GenerateDungeon3 replaces rooms whose exits
 * disagree with their neighbours, and GenerateDungeon4 fills empty corners. RemoveIslands then
 * destroys all but the largest connected group, and GenerateStairs and SpawnPlayer place the
 * stairs and the player. Every step shares the dungeon grid through GetRoom and SetRoom, and reads
 * exits from the direction letters in each room's name through the two GetRoomDir overloads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dungeon generator.
/// </summary>
public class DungeonGenerator : MonoBehaviour
{
    /// <summary>
    /// Applied as the active GUI skin on every OnGUI call.
    /// </summary>
    public GUISkin skin;
    /// <summary>
    /// When true, GenerateDungeon1 enables the Camera on this object, and every generation pass
    /// yields one frame per cell so the build can be watched step by step.
    /// </summary>
    public bool debug = false;

    /// <summary>
    /// Grid width and height in cells. Start overwrites this default from DungeonVariables and the
    /// size marker objects, and SpawnMapCamera only frames sizes 6, 8 and 10.
    /// </summary>
    public int dungeonSize = 32;
    /// <summary>
    /// World units per cell. A room at cell (x, y) is placed at (x * roomSize, y * roomSize, 0),
    /// and GetDungeonSize divides positions by this value to get back the cell, so every room must
    /// sit exactly on that grid.
    /// </summary>
    public int roomSize = 11;
    /// <summary>
    /// Set from DungeonVariables in Start. When true, GenerateDungeon3 runs once with single-exit
    /// rooms allowed; when false, it runs twice and allows single-exit rooms only on the second
    /// run.
    /// </summary>
    public bool type = false;

    /// <summary>
    /// Player prefab, instantiated by GenerateDungeon1 when no living object named Player is found.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Manager prefab; GenerateDungeon1 replaces this reference with the scene object named Manager
    /// when one exists.
    /// </summary>
    public GameObject manager;

    /// <summary>
    /// Room prefab pools, one per exit set, where the letters N, E, S and W name the open sides.
    /// GetRoomDir reads a room's exits from the part of its name after the first underscore, with
    /// the letters split by hyphens, so each prefab name must follow that pattern and match the
    /// array it is in.
    /// </summary>
    public GameObject[] E;
    public GameObject[] N;
    public GameObject[] NE;
    public GameObject[] NS;
    public GameObject[] NSE;
    public GameObject[] NSW;
    public GameObject[] NSWE;
    public GameObject[] NW;
    public GameObject[] NWE;
    public GameObject[] S;
    public GameObject[] SE;
    public GameObject[] SW;
    public GameObject[] SWE;
    public GameObject[] W;
    public GameObject[] WE;

    /// <summary>
    /// Working pool of candidate prefabs for a single cell. ResetRooms rebuilds it, RemoveRooms
    /// thins it, and ResizeRooms compacts it before GetRandomRoom draws from it.
    /// </summary>
    GameObject[] rooms;
    /// <summary>
    /// Prefab that replaces one floor tile in GenerateStairs.
    /// </summary>
    public GameObject stairs;
    /// <summary>
    /// Instantiated once by SpawnMapCamera when no object named MapCamera exists.
    /// </summary>
    public GameObject mapCameraPrefab;

    /// <summary>
    /// Placed room instances, stored row by row at index x + y * dungeonSize. A null entry is an
    /// empty cell, which GetRoomDir treats as open toward every side.
    /// </summary>
    GameObject[] dungeon;
    /// <summary>
    /// Parent of every room instance placed by the generation passes.
    /// </summary>
    GameObject dungeonRoot;

    /// <summary>
    /// Status text, set at the start of each generation step.
    /// </summary>
    string loadingText = "";

    /// <summary>
    /// The player instance, kept from an earlier level unless it is dead; SpawnPlayer moves it and
    /// enables it.
    /// </summary>
    GameObject goPlayer;
    /// <summary>
    /// Set only when GenerateDungeon1 has to create the Manager itself.
    /// </summary>
    GameObject goManager;

    /// <summary>
    /// Loading overlay, shown in Start and hidden at the end of SpawnPlayer.
    /// </summary>
    public GameObject loading;

    /// <summary>
    /// Resets Rooms.
    /// </summary>
    void ResetRooms()
    {
        // Rebuilds the full pool from all fifteen arrays in a fixed order. It must run before each
        // cell is filtered, because RemoveRooms and ResizeRooms shrink the pool in place. A prefab
        // listed in two arrays appears twice, so it is twice as likely to be drawn.
        int j = 0;
        int totalRooms = E.Length + N.Length + NE.Length + NS.Length + NSE.Length + NSW.Length + NSWE.Length + NW.Length + NWE.Length + S.Length + SE.Length + SW.Length + SWE.Length + W.Length + WE.Length;
        // The pool is sized to the total so the copies below fill it exactly, with j as the next
        // free slot.
        rooms = new GameObject[totalRooms];

        for (int i = 0; i < E.Length; i++) { rooms[j] = E[i]; j++; }
        for (int i = 0; i < N.Length; i++) { rooms[j] = N[i]; j++; }
        for (int i = 0; i < NE.Length; i++) { rooms[j] = NE[i]; j++; }
        for (int i = 0; i < NS.Length; i++) { rooms[j] = NS[i]; j++; }
        for (int i = 0; i < NSE.Length; i++) { rooms[j] = NSE[i]; j++; }
        for (int i = 0; i < NSW.Length; i++) { rooms[j] = NSW[i]; j++; }
        for (int i = 0; i < NSWE.Length; i++) { rooms[j] = NSWE[i]; j++; }
        for (int i = 0; i < NW.Length; i++) { rooms[j] = NW[i]; j++; }
        for (int i = 0; i < NWE.Length; i++) { rooms[j] = NWE[i]; j++; }
        for (int i = 0; i < S.Length; i++) { rooms[j] = S[i]; j++; }
        for (int i = 0; i < SE.Length; i++) { rooms[j] = SE[i]; j++; }
        for (int i = 0; i < SW.Length; i++) { rooms[j] = SW[i]; j++; }
        for (int i = 0; i < SWE.Length; i++) { rooms[j] = SWE[i]; j++; }
        for (int i = 0; i < W.Length; i++) { rooms[j] = W[i]; j++; }
        for (int i = 0; i < WE.Length; i++) { rooms[j] = WE[i]; j++; }
    }

    /// <summary>
    /// Removes Rooms.
    /// </summary>
    /// <param name="_gos"> Remove gameobject.</param>
    void RemoveRooms(GameObject[] _gos)
    {
        // Nulls every pool entry equal to any prefab in _gos and leaves the pool length unchanged;
        // ResizeRooms compacts the gaps afterwards. Removing the same array again, as
        // GenerateDungeon1 does for overlapping exit sets, has no further effect.
        for (int x = 0; x < rooms.Length; x++)
        {
            for (int i = 0; i < _gos.Length; i++)
            {
                if (rooms[x] == _gos[i])
                {
                    rooms[x] = null;
                }
            }
        }
    }

    /// <summary>
    /// Resize rooms.
    /// </summary>
    void ResizeRooms()
    {
        // Compacts the pool in two passes. Non-null entries are first copied to the front of a
        // full-length buffer, with y counting them, and then the first y entries are copied into
        // an array of exact size. Order is kept: [A, null, B, null] becomes [A, B].
        int y = 0;

        GameObject[] newRooms = new GameObject[rooms.Length];
        for (int x = 0; x < rooms.Length; x++)
        {
            if (rooms[x] != null)
            {
                newRooms[y] = rooms[x];
                y++;
            }
        }

        GameObject[] newRoomSize = new GameObject[y];
        for (int x = 0; x < y; x++)
        {
            newRoomSize[x] = newRooms[x];
        }
        rooms = newRoomSize;
    }

    // Use this for initialization
    void Start()
    {
        // The overlay stays visible through every coroutine in the chain until SpawnPlayer hides
        // it.
        loading.SetActive(true);

        // Set dungeon size
        dungeonSize = GameObject.Find("DungeonVariables").GetComponent<DungeonVariables>().size;
        type = GameObject.Find("DungeonVariables").GetComponent<DungeonVariables>().type;

        // A scene object named for a size overrides the DungeonVariables value. Only the first one
        // found, checked in the order Small, Medium, Large, applies.
        if (GameObject.Find("DungeonSize: Small"))
        {
            dungeonSize = 6;
        }
        else if (GameObject.Find("DungeonSize: Medium"))
        {
            dungeonSize = 8;
        }
        else if (GameObject.Find("DungeonSize: Large"))
        {
            dungeonSize = 10;
        }

        // Starts the chain of passes, each of which starts the next when it finishes, so Start
        // returns long before generation is done.
        StartCoroutine("GenerateDungeon1");

        // Activates the four direction children of the Canvas right away, while the dungeon is
        // still being built.
        GameObject.Find("Canvas").transform.FindChild("up").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.FindChild("down").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.FindChild("left").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.FindChild("right").gameObject.SetActive(true);
    }

    /// <summary>
    /// GUI stuff!
    /// </summary>
    void OnGUI()
    {
        GUI.skin = skin;
    }

    /// <summary>
    /// Selects 1 room a random
    /// </summary>
    /// <returns>The random room.</returns>
    GameObject GetRandomRoom()
    {
        GameObject go = null;
        // Random.Range with int arguments excludes the upper bound, so r is a valid index whenever
        // the pool has rooms. For an empty pool r is 0, and the method returns null instead of
        // reading it.
        int r = Random.Range(0, rooms.Length);

        if (rooms.Length == 0)
        {
            go = null;
        }
        else
        {
            go = rooms[r];
        }

        return go;
    }

    /// <summary>
    /// Gets the position of the room.
    /// </summary>
    /// <returns>The position.</returns>
    /// <param name="_x">The x coordinate.</param>
    /// <param name="_y">The y coordinate.</param>
    GameObject GetRoom(int _x, int _y)
    {
        // Row-major index: with dungeonSize 8, cell (3, 2) maps to 3 + 2 * 8 = 19. No bounds check
        // is made, so callers must keep both coordinates between 0 and dungeonSize - 1.
        int pos = _x + _y * (dungeonSize);

        return dungeon[pos];
    }

    /// <summary>
    /// Sets the position of the room.
    /// </summary>
    /// <param name="_x">The x coordinate.</param>
    /// <param name="_y">The y coordinate.</param>
    /// <param name="_room">The room.</param>
    void SetRoom(int _x, int _y, GameObject _room)
    {
        // Uses the same row-major mapping as GetRoom. The previous occupant is only overwritten,
        // not destroyed.
        int pos = _x + _y * (dungeonSize);

        dungeon[pos] = _room;
    }

    /// <summary>
    /// Gets the room dir.
    /// </summary>
    /// <returns>The room dir.</returns>
    /// <param name="_x">The x coordinate.</param>
    /// <param name="_y">The y coordinate.</param>
    bool[] GetRoomDir(int _x, int _y)
    {
        // The result is ordered north, east, south, west, meaning y + 1, x + 1, y - 1 and x - 1. A
        // side is true when it leads to an empty cell, or to a room whose name lists the opposite
        // letter. It is false at the grid edge, or toward a room with no matching opening. The
        // result tells which exits this cell may have, not the exits of any room already in it.
        bool[] neighbors = new bool[4];

        // Edge checks come first, so GetRoom is never called outside the grid on any of the four
        // sides.
        if (_y == dungeonSize - 1)
        {
            neighbors[0] = false;
        }
        else if (GetRoom(_x, _y + 1) == null)
        {
            neighbors[0] = true;
        }
        else
        {
            // Parsing takes the text after the first underscore, cuts it at the first '(' (Unity
            // appends "(Clone)" to instance names), then splits it on '-' into exit letters.
            string[] tmp = GetRoom(_x, _y + 1).name.Split('_');
            tmp = tmp[1].Split('(');
            tmp = tmp[0].Split('-');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == "S")
                {
                    neighbors[0] = true;
                }
            }
        }

        // The east side follows the same rule: the east neighbour must list W for this side to
        // open.
        if (_x == dungeonSize - 1)
        {
            neighbors[1] = false;
        }
        else if (GetRoom(_x + 1, _y) == null)
        {
            neighbors[1] = true;
        }
        else
        {
            string[] tmp = GetRoom(_x + 1, _y).name.Split('_');
            tmp = tmp[1].Split('(');
            tmp = tmp[0].Split('-');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == "W")
                {
                    neighbors[1] = true;
                }
            }
        }

        if (_y < 1)
        {
            neighbors[2] = false;
        }
        else if (GetRoom(_x, _y - 1) == null)
        {
            neighbors[2] = true;
        }
        else
        {
            string[] tmp = GetRoom(_x, _y - 1).name.Split('_');
            tmp = tmp[1].Split('(');
            tmp = tmp[0].Split('-');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == "N")
                {
                    neighbors[2] = true;
                }
            }
        }

        if (_x < 1)
        {
            neighbors[3] = false;
        }
        else if (GetRoom(_x - 1, _y) == null)
        {
            neighbors[3] = true;
        }
        else
        {
            string[] tmp = GetRoom(_x - 1, _y).name.Split('_');
            tmp = tmp[1].Split('(');
            tmp = tmp[0].Split('-');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == "E")
                {
                    neighbors[3] = true;
                }
            }
        }

        return neighbors;
    }

    /// <summary>
    /// Gets the room dir.
    /// </summary>
    /// <returns>The room dir.</returns>
    /// <param name="_go">The gameObject.</param>
    bool[] GetRoomDir(GameObject _go)
    {
        // Reads the exits of a placed room from its name, in the same north, east, south, west
        // order as the other overload. A name such as Room_N-S(Clone) gives the tokens N and S, so
        // the result is [true, false, true, false]. A null room gives all false, which
        // GenerateDungeon3 treats as matching no exit set.
        bool[] neighbors = new bool[4];

        if (_go != null)
        {
            string[] tmp = _go.name.Split('_');
            tmp = tmp[1].Split('(');
            tmp = tmp[0].Split('-');
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i] == "N")
                {
                    neighbors[0] = true;
                }
                else if (tmp[i] == "E")
                {
                    neighbors[1] = true;
                }
                else if (tmp[i] == "S")
                {
                    neighbors[2] = true;
                }
                else if (tmp[i] == "W")
                {
                    neighbors[3] = true;
                }
            }
        }

        return neighbors;
    }

    /// <summary>
    /// Checks if the room has been used already.
    /// </summary>
    /// <returns><c>true</c>, if the room has already be used was inded, <c>false</c> otherwise.</returns>
    /// <param name="_rooms">The rooms.</param>
    /// <param name="_room">The room.</param>
    bool HaveAlreadyBeInRoom(GameObject[] _rooms, GameObject _room)
    {
        // Scans only up to the first null, because the arrays passed in are filled from the front
        // with no gaps; entries after a null are ignored. An empty array returns false.
        for (int x = 0; x < _rooms.Length; x++)
        {
            if (_rooms[x] == null)
            {
                return false;
            }
            else if (_rooms[x] == _room)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the dungeon array.
    /// </summary>
    /// <returns>The dungeon array.</returns>
    /// <param name="_startRoom">The start room.</param>
    GameObject[] GetDungeonSize(GameObject _startRoom)
    {
        // Depth-first walk over connected rooms. rooms collects every visited room, with r as its
        // last index. roomsToRollBack is the backtrack stack, with k as its top. Both start with
        // the start room.
        GameObject[] rooms = new GameObject[dungeonSize * dungeonSize];
        GameObject[] roomsToRollBack = new GameObject[dungeonSize * dungeonSize];
        int r = 0;
        int k = 0;
        rooms[0] = _startRoom;
        roomsToRollBack[0] = _startRoom;
        // Cell coordinates come back from the world position. The float is cast to int before the
        // integer division, so an x position of 33 with roomSize 11 gives cell 3.
        int _x = (int)_startRoom.transform.position.x / roomSize;
        int _y = (int)_startRoom.transform.position.y / roomSize;

        // The counter only keeps the loop going: i is decremented after every step, so it never
        // reaches 2, and the walk ends through the return once the stack is empty.
        for (int i = 0; i < 2; i++)
        {
            bool b = false;

            // The walk enters a neighbour only when that neighbour opens back toward this cell.
            // The null checks below skip the true values that GetRoomDir gives for empty cells.
            bool[] dirs = GetRoomDir(_x, _y);

            // Directions are tried in the order north, east, south, west. The first unvisited
            // reachable neighbour that holds a room is taken.
            if (dirs[0] && GetRoom(_x, _y + 1) != null && !HaveAlreadyBeInRoom(rooms, GetRoom(_x, _y + 1)))
            {
                // Each move pushes the new room onto both arrays: r grows once per room visited,
                // and k grows once per stack level.
                _y++;
                k++;
                r++;
                rooms[r] = GetRoom(_x, _y);
                roomsToRollBack[k] = GetRoom(_x, _y);
            }
            else if (dirs[1] && GetRoom(_x + 1, _y) != null && !HaveAlreadyBeInRoom(rooms, GetRoom(_x + 1, _y)))
            {
                _x++;
                k++;
                r++;
                rooms[r] = GetRoom(_x, _y);
                roomsToRollBack[k] = GetRoom(_x, _y);
            }
            else if (dirs[2] && GetRoom(_x, _y - 1) != null && !HaveAlreadyBeInRoom(rooms, GetRoom(_x, _y - 1)))
            {
                _y--;
                k++;
                r++;
                rooms[r] = GetRoom(_x, _y);
                roomsToRollBack[k] = GetRoom(_x, _y);
            }
            else if (dirs[3] && GetRoom(_x - 1, _y) != null && !HaveAlreadyBeInRoom(rooms, GetRoom(_x - 1, _y)))
            {
                _x--;
                k++;
                r++;
                rooms[r] = GetRoom(_x, _y);
                roomsToRollBack[k] = GetRoom(_x, _y);
            }
            else
            {
                // At a dead end the stack is popped and the walk continues from the room below.
                // When the start room itself is popped, k becomes -1 and the visited list is
                // final.
                k--;
                if (k < 0)
                {
                    b = true;
                    int totalRooms = 0;
                    // Counts the entries up to the first null (setting x to the length ends the
                    // loop), then copies them into an array of exact size. A start room with two
                    // reachable rooms gives a result of length 3.
                    for (int x = 0; x < rooms.Length; x++)
                    {
                        if (rooms[x] != null) totalRooms++;
                        else x = rooms.Length;
                    }
                    GameObject[] newRooms = new GameObject[totalRooms];
                    for (int x = 0; x < totalRooms; x++)
                    {
                        newRooms[x] = rooms[x];
                    }
                    rooms = newRooms;
                    return rooms;
                }
                _x = (int)roomsToRollBack[k].transform.position.x / roomSize;
                _y = (int)roomsToRollBack[k].transform.position.y / roomSize;
            }
            
            if (!b) i--;
            else i += 10;
        }

        return rooms;
    }

    /// <summary>
    /// Generates the dungeon1.
    /// </summary>
    IEnumerator GenerateDungeon1()
    {
        loadingText = "Generating Random Dungeon";
        // Waits 0.1 seconds before working, as each later pass also does.
        yield return new WaitForSeconds(0.1f);
        // A living Player from an earlier level is kept. A dead one is destroyed and replaced by a
        // fresh instance, as is a missing one. New players start at (-1000, 0, 0) until
        // SpawnPlayer moves them.
        if (GameObject.Find("Player"))
        {
            goPlayer = GameObject.Find("Player");
            if (goPlayer.GetComponent<Player>().dead)
            {
                Destroy(goPlayer);
                goPlayer = Instantiate(player, new Vector3(-1000, 0, 0), Quaternion.identity) as GameObject;
                goPlayer.name = "Player";
            }
        }
        else
        {
            goPlayer = Instantiate(player, new Vector3(-1000, 0, 0), Quaternion.identity) as GameObject;
            goPlayer.name = "Player";
        }

        // When a Manager already exists, the prefab field is pointed at it and nothing is created.
        // SpawnPlayer later finds the Manager by name either way.
        if (GameObject.Find("Manager"))
        {
            manager = GameObject.Find("Manager");
        }
        else
        {
            goManager = Instantiate(manager, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            goManager.name = "Manager";
        }
        
        yield return new WaitForSeconds(0.1f);
        // In debug mode this object's Camera is enabled, so the per-cell yields below show the
        // build as it happens.
        if (debug) GetComponent<Camera>().enabled = true;

        // A fresh grid of nulls, so every cell starts empty and GetRoomDir treats the unfilled
        // neighbours as open.
        dungeon = new GameObject[dungeonSize * dungeonSize];
        dungeonRoot = new GameObject("Dungeon");

        // Cells are filled column by column, with y as the inner loop. When (x, y) is reached, its
        // west and south neighbours are already placed and its north and east ones are still
        // empty. So only the west and south sides, plus the grid edges, can close a side.
        for (int x = 0; x < dungeonSize; x++)
        {
            for (int y = 0; y < dungeonSize; y++)
            {
                // The pool is rebuilt for every cell because the filtering below consumes it.
                ResetRooms();
                bool[] exits = GetRoomDir(x, y);

                // Every prefab with an opening on a side that must stay closed is removed.
                // Example: in a size 6 grid, cell (5, 0) with a west neighbour that opens east has
                // east and south closed by the edges. After the single-exit removal below, only
                // the NW rooms are left.
                if (!exits[0]) //North
                {
                    RemoveRooms(N);
                    RemoveRooms(NE);
                    RemoveRooms(NW);
                    RemoveRooms(NS);
                    RemoveRooms(NSE);
                    RemoveRooms(NSW);
                    RemoveRooms(NSWE);
                    RemoveRooms(NWE);
                }

                if (!exits[1]) //East
                {
                    RemoveRooms(E);
                    RemoveRooms(NE);
                    RemoveRooms(NSE);
                    RemoveRooms(NSWE);
                    RemoveRooms(NWE);
                    RemoveRooms(SE);
                    RemoveRooms(SWE);
                    RemoveRooms(WE);
                }

                if (!exits[2]) //South
                {
                    RemoveRooms(S);
                    RemoveRooms(NS);
                    RemoveRooms(NSE);
                    RemoveRooms(NSW);
                    RemoveRooms(NSWE);
                    RemoveRooms(SE);
                    RemoveRooms(SW);
                    RemoveRooms(SWE);
                }

                if (!exits[3]) //West
                {
                    RemoveRooms(W);
                    RemoveRooms(NSW);
                    RemoveRooms(NSWE);
                    RemoveRooms(NW);
                    RemoveRooms(NWE);
                    RemoveRooms(SW);
                    RemoveRooms(SWE);
                    RemoveRooms(WE);
                }

                // Single-exit rooms are never placed in this pass; GenerateDungeon2 and
                // GenerateDungeon3 add them where a cell has exactly one open side.
                RemoveRooms(N);
                RemoveRooms(E);
                RemoveRooms(W);
                RemoveRooms(S);

                ResizeRooms();

                // If filtering left nothing, the cell stays null for the later passes to fill. The
                // prefab instantiated below is a second draw from the same compacted pool, which
                // holds no nulls, so it is non-null whenever the first draw is.
                GameObject romdomRoom = GetRandomRoom();
                if (romdomRoom != null)
                {
                    GameObject go = (GameObject)Instantiate(GetRandomRoom(),
                        new Vector3(x * roomSize, y * roomSize, 0), Quaternion.identity);
                    go.transform.parent = dungeonRoot.transform;
                    SetRoom(x, y, go);
                }

                // In debug mode each cell takes one frame; otherwise the whole grid is built
                // within one frame.
                if (debug) yield return new WaitForEndOfFrame();
            }
        }

        // Passes control to the dead-end pass, and this coroutine ends.
        StartCoroutine("GenerateDungeon2");
    }

    /// <summary>
    /// Generates the dungeon2.
    /// </summary>
    IEnumerator GenerateDungeon2()
    {
        loadingText = "Fixing Dead Ends";
        yield return new WaitForSeconds(0.1f);
        for (int x = 0; x < dungeonSize; x++)
        {
            for (int y = 0; y < dungeonSize; y++)
            {
                GameObject _room = GetRoom(x, y);

                // Only empty cells are filled, and only when exactly one side is open. Empty
                // neighbours count as open, so a cell with several empty neighbours is left for
                // the later passes.
                if (_room == null)
                {
                    bool[] paths = GetRoomDir(x, y);

                    if (paths[0] && !paths[1] && !paths[2] && !paths[3])
                    {
                        _room = N[Random.Range(0, N.Length)];
                    }
                    else if (!paths[0] && paths[1] && !paths[2] && !paths[3])
                    {
                        _room = E[Random.Range(0, E.Length)];
                    }
                    else if (!paths[0] && !paths[1] && paths[2] && !paths[3])
                    {
                        _room = S[Random.Range(0, S.Length)];
                    }
                    else if (!paths[0] && !paths[1] && !paths[2] && paths[3])
                    {
                        _room = W[Random.Range(0, W.Length)];
                    }

                    // _room is still null when the open sides matched no single-exit pattern, and
                    // then nothing is placed.
                    if (_room != null)
                    {
                        GameObject go = (GameObject)Instantiate(_room,
                            new Vector3(x * roomSize, y * roomSize, 0), Quaternion.identity);
                        go.transform.parent = dungeonRoot.transform;
                        SetRoom(x, y, go);
                    }
                }

                if (debug) yield return new WaitForEndOfFrame();
            }
        }

        // Starts the first cleanup run; passing true lets the type field decide whether
        // single-exit rooms are allowed on it.
        StartCoroutine(GenerateDungeon3(true));
    }

    /// <summary>
    /// Generates the dungeon3.
    /// </summary>
    /// <param name="_first">If set to <c>true</c> first.</param>
    IEnumerator GenerateDungeon3(bool _first)
    {
        loadingText = "Cleaning The Dungeon";
        yield return new WaitForSeconds(0.1f);

        for (int x = 0; x < dungeonSize; x++)
        {
            for (int y = 0; y < dungeonSize; y++)
            {
                // paths is what the neighbours allow, and exitPaths is what the room in this cell
                // actually has, which is all false for an empty cell. A room is replaced only
                // where the two differ, except for the single-exit case below.
                bool[] paths = GetRoomDir(x, y);
                bool[] exitPaths = GetRoomDir(GetRoom(x, y));
                
                GameObject _room = null;

                // Single-exit replacement is allowed on the first run only when type is set, and
                // always on the second run.
                bool useOneExitRoom = false;
                if (_first)
                {
                    if (type)
                    {
                        useOneExitRoom = true;
                    }
                }
                else useOneExitRoom = true;

                if (useOneExitRoom)
                {
                    // With exactly one open side, the cell gets a new random single-exit room
                    // whatever it held before, even one that already matched.
                    if (paths[0] && !paths[1] && !paths[2] && !paths[3])
                    {
                        _room = N[Random.Range(0, N.Length)];
                    }
                    else if (!paths[0] && paths[1] && !paths[2] && !paths[3])
                    {
                        _room = E[Random.Range(0, E.Length)];
                    }
                    else if (!paths[0] && !paths[1] && paths[2] && !paths[3])
                    {
                        _room = S[Random.Range(0, S.Length)];
                    }
                    else if (!paths[0] && !paths[1] && !paths[2] && paths[3])
                    {
                        _room = W[Random.Range(0, W.Length)];
                    }
                }

                // For two, three or four open sides, the prefab with exactly those exits is
                // chosen, but only if the current room's exits differ on any side. Example: open
                // sides N and E with a placed NSE room fail the check on the south side, so the
                // room becomes a random NE room. A cell with no open side, or with one open side
                // while single-exit rooms are off, keeps what it has.
                if (paths[0] && paths[1] && !paths[2] && !paths[3])
                {
                    if (!exitPaths[0] || !exitPaths[1] || exitPaths[2] || exitPaths[3])
                    {
                        _room = NE[Random.Range(0, NE.Length)];
                    }
                }
                else if (!paths[0] && paths[1] && paths[2] && !paths[3])
                {
                    if (exitPaths[0] || !exitPaths[1] || !exitPaths[2] || exitPaths[3])
                    {
                        _room = SE[Random.Range(0, SE.Length)];
                    }
                }
                else if (!paths[0] && !paths[1] && paths[2] && paths[3])
                {
                    if (exitPaths[0] || exitPaths[1] || !exitPaths[2] || !exitPaths[3])
                    {
                        _room = SW[Random.Range(0, SW.Length)];
                    }
                }
                else if (paths[0] && !paths[1] && !paths[2] && paths[3])
                {
                    if (!exitPaths[0] || exitPaths[1] || exitPaths[2] || !exitPaths[3])
                    {
                        _room = NW[Random.Range(0, NW.Length)];
                    }
                }

                if (paths[0] && !paths[1] && paths[2] && !paths[3])
                {
                    if (!exitPaths[0] || exitPaths[1] || !exitPaths[2] || exitPaths[3])
                    {
                        _room = NS[Random.Range(0, NS.Length)];
                    }
                }
                else if (!paths[0] && paths[1] && !paths[2] && paths[3])
                {
                    if (exitPaths[0] || !exitPaths[1] || exitPaths[2] || !exitPaths[3])
                    {
                        _room = WE[Random.Range(0, WE.Length)];
                    }
                }

                if (paths[0] && paths[1] && paths[2] && !paths[3])
                {
                    if (!exitPaths[0] || !exitPaths[1] || !exitPaths[2] || exitPaths[3])
                    {
                        _room = NSE[Random.Range(0, NSE.Length)];
                    }
                }
                else if (!paths[0] && paths[1] && paths[2] && paths[3])
                {
                    if (exitPaths[0] || !exitPaths[1] || !exitPaths[2] || !exitPaths[3])
                    {
                        _room = SWE[Random.Range(0, SWE.Length)];
                    }
                }
                else if (paths[0] && !paths[1] && paths[2] && paths[3])
                {
                    if (!exitPaths[0] || exitPaths[1] || !exitPaths[2] || !exitPaths[3])
                    {
                        _room = NSW[Random.Range(0, NSW.Length)];
                    }
                }
                else if (paths[0] && paths[1] && !paths[2] && paths[3])
                {
                    if (!exitPaths[0] || !exitPaths[1] || exitPaths[2] || !exitPaths[3])
                    {
                        _room = NWE[Random.Range(0, NWE.Length)];
                    }
                }

                if (paths[0] && paths[1] && paths[2] && paths[3])
                {
                    if (!exitPaths[0] || !exitPaths[1] || !exitPaths[2] || !exitPaths[3])
                    {
                        _room = NSWE[Random.Range(0, NSWE.Length)];
                    }
                }

                // The old room is destroyed only at the end of the frame, but SetRoom replaces the
                // grid entry now, so cells later in this scan are fitted to the new room.
                if (_room != null)
                {
                    if (GetRoom(x, y) != null)
                    {
                        Destroy(GetRoom(x, y));
                    }
                    GameObject go = (GameObject)Instantiate(_room,
                    new Vector3(x * roomSize, y * roomSize, 0), Quaternion.identity);
                    go.transform.parent = dungeonRoot.transform;
                    SetRoom(x, y, go);
                }

                if (debug) yield return new WaitForEndOfFrame();
            }
        }
        // When type is false this pass runs again, this time with single-exit rooms allowed;
        // otherwise the corner pass follows.
        if (_first && !type)
        {
            StartCoroutine(GenerateDungeon3(false));
        }
        else
        {
            StartCoroutine("GenerateDungeon4");
        }
    }

    /// <summary>
    /// Generates the dungeon4.
    /// </summary>
    IEnumerator GenerateDungeon4()
    {
        // Corners
        if (GetRoom(0, 0) == null)
        {
            // Each empty grid corner gets the room that opens toward its two inner sides: NE at
            // the bottom-left (0, 0), SE at the top-left, NW at the bottom-right and SW at the
            // top-right. Occupied corners are left as they are.
            GameObject go = (GameObject)Instantiate(NE[Random.Range(0, NE.Length)],
                new Vector3(0, 0, 0), Quaternion.identity);
            go.transform.parent = dungeonRoot.transform;
            SetRoom(0, 0, go);
        }

        if (debug) yield return new WaitForEndOfFrame();

        if (GetRoom(0, dungeonSize - 1) == null)
        {
            GameObject go = (GameObject)Instantiate(SE[Random.Range(0, SE.Length)],
                new Vector3(0, roomSize * (dungeonSize - 1), 0), Quaternion.identity);
            go.transform.parent = dungeonRoot.transform;
            SetRoom(0, dungeonSize - 1, go);
        }

        if (debug) yield return new WaitForEndOfFrame();

        if (GetRoom(dungeonSize - 1, 0) == null)
        {
            GameObject go = (GameObject)Instantiate(NW[Random.Range(0, NW.Length)],
                new Vector3(roomSize * (dungeonSize - 1), 0, 0), Quaternion.identity);
            go.transform.parent = dungeonRoot.transform;
            SetRoom(dungeonSize - 1, 0, go);
        }

        if (debug) yield return new WaitForEndOfFrame();

        if (GetRoom(dungeonSize - 1, dungeonSize - 1) == null)
        {
            GameObject go = (GameObject)Instantiate(SW[Random.Range(0, SW.Length)],
                new Vector3(roomSize * (dungeonSize - 1), roomSize * (dungeonSize - 1), 0), Quaternion.identity);
            go.transform.parent = dungeonRoot.transform;
            SetRoom(dungeonSize - 1, dungeonSize - 1, go);
        }

        if (debug) yield return new WaitForEndOfFrame();

        // Hands off to island removal; this pass sets no status text of its own.
        StartCoroutine("RemoveIslands");
    }

    /// <summary>
    /// Removes the islands.
    /// </summary>
    IEnumerator RemoveIslands()
    {
        loadingText = "Removing Islands";
        yield return new WaitForSeconds(0.1f);
        // Holds the largest connected group found so far. It starts empty, so the first group
        // found replaces it.
        GameObject[] rooms = new GameObject[0];

        // Each room that is not already in the current largest group starts a depth-first walk
        // through GetDungeonSize.
        for (int x = 0; x < dungeonSize; x++)
        {
            for (int y = 0; y < dungeonSize; y++)
            {
                if (GetRoom(x, y) != null && !HaveAlreadyBeInRoom(rooms, GetRoom(x, y)))
                {
                    GameObject[] tmpRooms = GetDungeonSize(GetRoom(x, y));

                    // Keeps the larger group and destroys the other. On a tie, the earlier group is
                    // kept, since a destroyed group stays in the grid until the frame ends.
                    if (tmpRooms.Length > rooms.Length)
                    {
                        for (int i = 0; i < rooms.Length; i++)
                        {
                            Destroy(rooms[i]);
                        }
                        rooms = tmpRooms;
                    }
                    else
                    {
                        for (int i = 0; i < tmpRooms.Length; i++)
                        {
                            Destroy(tmpRooms[i]);
                        }
                    }
                }
            }
        }

        if (debug) yield return new WaitForEndOfFrame();

        // Only the surviving group is passed on, so the stairs and the player are placed among
        // rooms reachable from one another by the walk's rule.
        StartCoroutine(GenerateStairs(rooms));
    }

    /// <summary>
    /// Generates the stairs.
    /// </summary>
    /// <param name="_rooms">The rooms.</param>
    IEnumerator GenerateStairs(GameObject[] _rooms)
    {
        loadingText = "Placing Stairs";
        yield return new WaitForSeconds(0.1f);
        int i = 0, j = 0;

        // Two distinct random rooms are needed: x == 0 places the stairs, and x == 1 places the
        // player. A repeat draw is retried by x--. Since j starts at 0, index 0 is never taken on
        // the first draw, and the loop ends only once two different indexes are drawn. A single
        // room takes both.
        for (int x = 0; x < 2; x++)
        {
            i = Random.Range(0, _rooms.Length);
            if (i == j && _rooms.Length > 1)
            {
                x--;
            }
            else
            {
                j = i;

                Vector3 pos = _rooms[i].transform.position;

                RaycastHit hit;
                RaycastHit hit2 = new RaycastHit();

                // Casts along +z from one unit in front of the room's position. If the first hit
                // is not tagged Floor, up to 20 more rays sweep along the room's row, and the
                // first Floor hit is used.
                if (Physics.Raycast(pos + new Vector3(0, 0, -1), Vector3.forward, out hit))
                {
                    if (hit.transform.gameObject.tag == "Floor")
                    {
                        hit2 = hit;
                    }
                    else
                    {
                        // The offset is 10 - y, so y = 0 gives +10 and y = 19 gives -9. Setting y
                        // to 20 stops the sweep at the first floor found.
                        for (int y = 0; y < 20; y++)
                        {
                            if (Physics.Raycast(pos + new Vector3(10 - y, 0, -1), Vector3.forward, out hit))
                            {
                                if (hit.transform.gameObject.tag == "Floor")
                                {
                                    y = 20;
                                    hit2 = hit;
                                }
                            }
                        }
                    }
                }

                //Spawn gameobject and place
                if (x == 0)
                {
                    // The stairs take the floor tile's position and parent and are turned 180
                    // degrees about y. The tile itself is destroyed, so the stairs take its place.
                    GameObject go = (GameObject)Instantiate(stairs, hit2.transform.position, Quaternion.identity);
                    go.transform.eulerAngles = new Vector3(0, 180, 0);
                    go.transform.gameObject.name = "Stairs Down";
                    go.transform.parent = hit2.transform.parent;
                    Destroy(hit2.transform.gameObject);
                }
                else
                {
                    // Whenever the group has more than one room, the player's room is a different
                    // one from the stairs' room.
                    StartCoroutine(SpawnPlayer(hit2.transform.position));
                }
            }
        }
    }

    /// <summary>
    /// Sets the player.
    /// </summary>
    /// <returns>The player.</returns>
    /// <param name="_position">The player's position.</param>
    IEnumerator SpawnPlayer(Vector3 _position)
    {
        // Tries the four one-unit offsets from the floor tile in the order +x, +y, -x, -y. The
        // player moves to the first offset whose ray hits Floor, placed one unit toward -z, and
        // setting x to 4 ends the search. If no offset hits, the player keeps its old position.
        for (int x = 0; x < 4; x++)
        {
            Vector3 dir = new Vector3(1, 0, 0);

            if (x == 1)
            {
                dir = new Vector3(0, 1, 0);
            }
            else if (x == 2)
            {
                dir = new Vector3(-1, 0, 0);
            }
            else if (x == 3)
            {
                dir = new Vector3(0, -1, 0);
            }

            RaycastHit hit;
            if (Physics.Raycast(_position + dir + new Vector3(0, 0, -1), Vector3.forward, out hit))
            {
                if (hit.transform.gameObject.tag == "Floor")
                {
                    goPlayer.transform.position = _position + dir + new Vector3(0, 0, -1);
                    x = 4;
                }
            }
        }

        // These two steps only set the status text and wait one second each.
        loadingText = "Dropping Items";
        yield return new WaitForSeconds(1f);
        loadingText = "Spawing Enemys";
        yield return new WaitForSeconds(1.0f);

        SpawnMapCamera();

        // The player and its Main Camera child are enabled only now, after the dungeon, stairs and
        // map camera exist; the Manager's game is then started.
        goPlayer.GetComponent<Player>().enabled = true;
        goPlayer.transform.Find("Main Camera").GetComponent<Camera>().enabled = true;
        GameObject.Find("Manager").GetComponent<GameManager>().StartGame();
        loading.SetActive(false);
        // Generation is over, so the generator removes its own object.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Spawns the map camera.
    /// </summary>
    void SpawnMapCamera()
    {
        // Creates the map camera only if none exists; an existing MapCamera is left as it is.
        if (!GameObject.Find("MapCamera"))
        {
            GameObject mapCamera = (GameObject)Instantiate(mapCameraPrefab, transform.position, Quaternion.identity);
            mapCamera.name = "MapCamera";

            // Position and orthographic size are set only for sizes 6, 8 and 10, the values Start
            // can choose from the size markers. Any other size keeps this object's position and
            // the prefab's orthographic size.
            if (dungeonSize == 6)
            {
                mapCamera.transform.position = new Vector3(19 * 2, 19 * 2, -20);
                mapCamera.GetComponent<Camera>().orthographicSize = 25 * 2;
            }
            else if (dungeonSize == 8)
            {
                mapCamera.transform.position = new Vector3(55, 55, -20);
                mapCamera.GetComponent<Camera>().orthographicSize = 65;
            }
            else if (dungeonSize == 10)
            {
                mapCamera.transform.position = new Vector3(68, 68, -20);
                mapCamera.GetComponent<Camera>().orthographicSize = 40 * 2;
            }

        }
    }
}
