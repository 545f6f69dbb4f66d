/*
 * Singleton that owns the active GameMode, forwards Update and LateUpdate to it, builds the mode
 * from the user's saved game mode and chooses which camera renders. init must run before
 * startGameMode, which sets the mode's base move time stamp and then starts it. Before init, GM
 * returns null and the state helpers return false.
 */
using UnityEngine;

public class Gamelogic : MonoBehaviour {
	public static Gamelogic Instance;
    public static readonly Vector3 ePlayerStartPos = new Vector3(4.5f, 0.01f, 4.5f);

    public Transform gameWorld;                                         // Level and objects for debug view
	public Camera mainCamera;                                           // Main Camera
    public Camera[] gameCameras;
    [HideInInspector] public Camera actGameCamera;            // Actual camera to render game
	[HideInInspector] public float camOffSetZ;                  // Camera offset
    private static readonly Vector3 camStartPos = new Vector3(5.57f, 12.28f, -1.25f);
	private const float eCamFov = 75f;															// constant
	private Vector3 mainCamStartPos;
    public Vector3 MainCamStartPos { get { return mainCamStartPos; } }
    [HideInInspector] public GameMode gameMode;
	private int lastSelectedCamera = -1;
	
	void Awake() {
		if (Instance != null) {DestroyImmediate(Instance); }
		Instance = this;
		// Z distance from the player start to the camera, recomputed whenever the camera is reset.
		camOffSetZ = ePlayerStartPos.z - mainCamera.transform.position.z;
		actGameCamera = mainCamera;
	}
	
	void Start () {
 		Debug.Log("Start");
	}
	
	void Update () {
        if (gameMode != null)
            gameMode.update();
	}

    void LateUpdate() {
        if (gameMode != null)
            gameMode.LateUpdate();
    }

    #region CAMERA
        public void resetGameCamera() {
            actGameCamera.transform.position = camStartPos;
            // With camStartPos this gives 4.5 - (-1.25) = 5.75.
            camOffSetZ = ePlayerStartPos.z - actGameCamera.transform.position.z;
        }

        public void setActGameCamera(int idx = -1) {
            // Below Ultra quality only idx -2 does anything: it switches back to mainCamera and
            // clears the selection, and every other request is ignored.
            if (User.Instance.GraphicsQuality < (int)Constants.eGraphicsQuality.Ultra) {
                if (idx == -2 ) {
                    actGameCamera.gameObject.SetActive(false);
                    mainCamera.gameObject.SetActive(true);
                    actGameCamera = mainCamera;
                    lastSelectedCamera = -1;
                }
                return;
            }

            // At Ultra, repeating the last choice is a no-op; a negative idx selects mainCamera,
            // and any other idx must be in range for gameCameras.
            if (idx == this.lastSelectedCamera) { return; }

            // The old camera is switched off before the new one is switched on.
            actGameCamera.gameObject.SetActive(false);          
            actGameCamera = idx < 0 ? mainCamera : gameCameras[idx];
            actGameCamera.gameObject.SetActive(true);
            lastSelectedCamera = idx;
        }

        public Vector3 CameraPos {
            get {
                return actGameCamera.gameObject.transform.position;
            }
            set {
                actGameCamera.gameObject.transform.position = value;
            }
        }
    #endregion

    #region GAMEMODE
        public void init() {
            initGameMode();
        }

        public void initGameMode() {
            // Soccer gets GMSoccer and every other mode gets the base GameMode; ID is set before
            // init runs.
            switch ((eGameModes)User.Instance.getGameMode()) {
                case eGameModes.Soccer: {
                        this.gameMode = new GMSoccer();
                    } break;
                default: {
                    this.gameMode = new GameMode();
                } break;
            }
            this.gameMode.ID = (eGameModes)User.Instance.getGameMode();
            this.gameMode.init();
        }

        public void startGameMode() {
            if (gameMode != null) {
                switch (gameMode.ID) {
                    // The base move time stamp depends on the mode and is set before start.
                    case eGameModes.Crazy: { gameMode.MoveBasicTimeStamp = GameBalance.eFrenzyMoveTimeStamp; } break;
                    case eGameModes.Soccer: { gameMode.MoveBasicTimeStamp = GameBalance.eSoccerMoveTimeStamp; } break;
                    default: { gameMode.MoveBasicTimeStamp = GameBalance.eBasicMoveTimeStamp; } break;
                }
                gameMode.start();
            }
        }
    #endregion

    #region GAMESTATES
        public static GameMode GM() {
            if (Instance != null)
                return Instance.gameMode;

            return null;
        }
        public static bool isIngameState() {
            return (GM() != null && GM().isIngame());
        }

        public static bool isEndGameState() {
            return (GM() != null && GM().isEndgame());
        }

        public static bool isPrepareState() {
            return (GM() != null && GM().isPrepareGame());
        }

        /// <summary>
        /// Stores the chosen snake index, then restarts the current mode; Instance and its game
        /// mode must both exist.
        /// </summary>
        public static void restartWithSnake(int idx) {
            User.Instance.LastSelectedSnake = idx;
            Instance.gameMode.restart(true, -1);
        }
    #endregion
}
