/*
 * Runs one level. On Awake it gathers scene references and sorts the level's checkpoints, and if a
 * checkpoint index survives in static state from an earlier load, it restores the player there;
 * Start records initial transforms, loads star thresholds and sets the game running. Static
 * methods move a shared GameState between RUNNING, PAUSED, GAME_OVER and COMPLETED and fire static
 * delegates, which Initialize clears on each load. Other static methods edit the saved currencies,
 * records, idols and special-level flags held by GameDataController. Checkpoint areas call
 * SetCheckpoint to snapshot the player into a static PlayerCheckpointState; Respawn reloads the
 * scene through the load screen, and Awake reapplies that snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Cast to int, this gives worldId, the first index into the saved stars, records and idols
    /// arrays.
    /// </summary>
    public World world;

    // Used as an index from 0 to max levels in a world
    public uint level;

    // Used to convert distance to gold quantity
    public const float GoldConversionRate = 0.01f;

    // Max idols taken per level (2 per mount)
    public const int MaxIdolsPerLevel = 6;

    // Stores how many idols taken on the active level
    private int m_idolCounter;

    #region PlayerPref 

    // PlayerPref collection
    // JumpOption (string): values ("Mash" / "Twice")
    public static readonly string JumpOptionPref = "JumpOption";

    // JumpSensitivity (float): values (1.0f - 3.0f)
    public static readonly string JumpSensitivityPref = "JumpSensitivity";

    // Hand (string): values ("Left" / "Right")
    public static readonly string HandPref = "Hand";

    public static readonly string MusicVolumePref = "MusicVolume";

    public static readonly string SoundEffectVolumePref = "SoundEffectVolume";

    public static readonly string LanguagePref = "Language";

    #endregion

    // Test parameters, disable them when doing a build
    public bool chronoLevel;

    #region Stars

    public bool specialLevel;
    public int specialLevelID;
    public StarsRequisites.SpecialLevelRequisites specialLevelRequisites;

    public bool endPoint;

    #endregion

    // To restore the player state
    public static PlayerCheckpointState actualPlayerState;
    // Reference to the player root setup on the scene
    private GameObject playerSetup;



    // Variables to reset player to initial position and orientation on true restart
    // (if there are no checkpoints active)
    private Vector3 initPlayerPos;
    private Quaternion initPlayerRot;
    private Vector3 initCameraArmPos;
    private Quaternion initCameraArmRot;
    private Vector3 initCameraPos;
    private Quaternion initCameraRot;



    // Attribute to handle spawn and activated checkpoints across scenes
    private static int _activeCheckpoint = -1;
    /// <summary>
    /// Index into the sorted checkpoints list, or -1 when none is active. Because it is static, it
    /// outlives scene loads, so the next Awake can find a checkpoint reached before Respawn.
    /// </summary>
    public static int activeCheckpoint
    {
        get { return _activeCheckpoint; }
    }
    // List to store available checkpoints on this level
    public List<CheckpointArea> checkpoints = new List<CheckpointArea>();
    // Player respawn location
    public Transform respawnLocation;

    // Attributes to store stars requisites for this level
    public int twoStarsScore;
    public int twoStarsIdols;
    public int threeStarsScore;
    public int threeStarsIdols;

    // Attribute to store earned stars upon finishing the level
    private int m_earnedStars;

    public int worldId
    {
        get { return (int)world; }
    }
    public uint levelId
    {
        // One less than level, so level 1 gives index 0; this index is used for saved stars and
        // for picking star requisites.
        get { return level - 1; }
    }
    public int idolCounter
    {
        get { return m_idolCounter; }
    }
    public int earnedStars
    {
        get { return m_earnedStars; }
    }

    /// <summary>
    /// idolsCheck is indexed in parallel with levelIdols: IncrementIdolCounter sets the entry at
    /// the position the taken idol has in levelIdols. The constructor argument only sets capacity,
    /// so both lists start empty.
    /// </summary>
    public List<bool> idolsCheck = new List<bool>(MaxIdolsPerLevel);
    public List<IdolItem> levelIdols = new List<IdolItem>(MaxIdolsPerLevel);

    /// <summary>
    /// Static, so the state is shared by every instance and carries over from one scene load to the
    /// next.
    /// </summary>
    private static GameState m_gameState;
    public static GameState gameState
    {
        get { return m_gameState; }
        set { m_gameState = value; }
    }

    // Callbacks that are called when the state of the game changes
    public delegate void GameStateDelegate();
    /// <summary>
    /// These are static, so handlers from an unloaded scene would stay attached; Initialize sets
    /// these four to null. OnIdolTaken is an instance field and is not cleared there.
    /// </summary>
    public static GameStateDelegate OnGamePaused;
    public static GameStateDelegate OnGameResumed;
    public static GameStateDelegate OnGameOver;
    public static GameStateDelegate OnGameCompleted;
    public GameStateDelegate OnIdolTaken;

    #region Touch

    private PlayerMovementController playerMovementController;
    private PlayerCinematicController playerCinematicController;
    private Mounts mounts;
    private CameraMovementController cameraMovementController;
    private CameraFollowingController cameraFollowingController;
    private PlayerHealth playerHealth;
    private ScoreController scoreController;
    private StarsRequisites starsRequisites;
    private ChronoController chronoController;
    /// <summary>
    /// Distance the camera arm is pulled back along its forward axis on death in Update, and pushed
    /// forward again by TryAgain when there is no respawn location.
    /// </summary>
    private float cameraDeathOffset = 7.5f;
    private ProgressionBarUI progressionBar;
    private InGameSound inGameSound;

    // Fog color transition
    private MeshRenderer fogPlane;


    public PlayerAnimEvents playerAnimEvents;

    #endregion

    void Awake()
    { 
        // Loads game data if it is not yet loaded and clears the static state handlers at the
        // start of every scene load, before the references below are gathered.
        Initialize();

        // The player is found by tag. The mount, movement, cinematic and animation components are
        // reached from its PlayerHealth, so the hierarchy must hold them as children or parents of
        // that object.
        this.playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        this.mounts = playerHealth.GetComponentInChildren<Mounts>();
        this.playerMovementController = playerHealth.GetComponentInParent<PlayerMovementController>();
        this.playerCinematicController = playerMovementController.GetComponent<PlayerCinematicController>();
        this.playerAnimEvents = playerHealth.GetComponentInChildren<PlayerAnimEvents>();
        this.scoreController = GameObject.FindGameObjectWithTag("ScoreController").GetComponent<ScoreController>();
        this.progressionBar = GameObject.FindGameObjectWithTag("HUD").GetComponentInChildren<ProgressionBarUI>();
        this.inGameSound = FindObjectOfType<InGameSound>();
        GameObject fogPlaneObj = GameObject.FindGameObjectWithTag("FogPlane");
        if (fogPlaneObj != null)
        {
            this.fogPlane = fogPlaneObj.GetComponent<MeshRenderer>();
        }


        this.playerSetup = GameObject.Find("PlayerSetup");

        // Sorting by sibling index makes the list follow hierarchy order, which FindObjectsOfType
        // does not promise. The static activeCheckpoint index only points to the same checkpoint
        // after a reload if the order is the same on each load. Sibling indices are only
        // comparable for checkpoints under a common parent.
        this.checkpoints = new List<CheckpointArea>(FindObjectsOfType<CheckpointArea>());
        this.checkpoints.Sort(delegate(CheckpointArea c1, CheckpointArea c2)
        {
            if (c1.transform.GetSiblingIndex() < c2.transform.GetSiblingIndex())
            {
                return -1;
            }
            else if (c1.transform.GetSiblingIndex() > c2.transform.GetSiblingIndex())
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });

        // Must follow the sort and the lookups above, since SetPlayerOnCheckpoint indexes
        // checkpoints and uses the score, mount, progression, fog and sound references.
        if (activeCheckpoint != -1)
        {
            SetPlayerOnCheckpoint();
        }

        // The true argument includes inactive children, so the chrono controller is found even
        // while disabled and can then be switched on for chrono levels.
        this.chronoController = GameObject.FindGameObjectWithTag("HUD").GetComponentInChildren<ChronoController>(true);

        if (this.chronoLevel)
        {
            this.chronoController.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Static, so it can run without a GameManager instance; it also fixes the frame-rate target at
    /// 60.
    /// </summary>
    public static void Initialize()
    {
        if (!GameDataController.initialized)
        {
            GameDataController.Initialize();
        }

        OnGamePaused = null;
        OnGameResumed = null;
        OnGameOver = null;
        OnGameCompleted = null;

        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        // Camera references are taken in Start, unlike the rest in Awake; TryAgain restores the
        // local transforms saved below.
        this.cameraMovementController = GameObject.FindGameObjectWithTag("CameraArm").GetComponent<CameraMovementController>();
        this.cameraFollowingController = Camera.main.GetComponentInParent<CameraFollowingController>();

        this.initPlayerPos = playerMovementController.transform.localPosition;
        this.initPlayerRot = playerMovementController.transform.localRotation;
        this.initCameraArmPos = cameraMovementController.transform.localPosition;
        this.initCameraArmRot = cameraMovementController.transform.localRotation;
        this.initCameraPos = cameraFollowingController.transform.localPosition;
        this.initCameraRot = cameraFollowingController.transform.localRotation;

        // Loads the asset from a Resources folder. Special levels take their single threshold from
        // the special list by specialLevelID; other levels copy two- and three-star thresholds for
        // this world and levelId.
        this.starsRequisites = Resources.Load("DataObjects/StarsRequisites", typeof(StarsRequisites)) as StarsRequisites;
        if (this.specialLevel)
        {
            this.specialLevelRequisites = starsRequisites.GetSpecialLevelRequisites(specialLevelID);
        }
        else
        {
            GetStarsRequisites();
        }

        gameState = GameState.RUNNING;

        // Time.timeScale is global and persists across scene loads, so a load started while paused
        // would otherwise begin frozen.
        if (Time.timeScale != 1.0f) Time.timeScale = 1.0f;

        if (activeCheckpoint != -1)
        {
            // Begin HUD countdown from checkpoint
            GameObject.FindGameObjectWithTag("HUD").GetComponentInChildren<CommonStateScreenManager>().TriggerCountdown();
        }
    }

    void Update()
    {
        // Death is checked each frame only while running. GameOver moves the state to GAME_OVER,
        // so the camera pull-back below runs once per death.
        if (gameState.Equals(GameState.RUNNING))
        {
            if (playerHealth.lifes <= 0)
            {
                // Moves the arm backwards by cameraDeathOffset (7.5 units); TryAgain adds it back
                // when reviving in place.
                this.cameraMovementController.transform.position += cameraMovementController.transform.forward * -cameraDeathOffset;
                GameOver();
            }
        }
    }

    // Game execution state management
    #region Game_states

    public static bool PauseGame()
    {
            
        // Only a running game can pause, and timeScale 0 freezes time-scaled updates. Returns
        // false if the game is already paused, over or completed.
        if (gameState.Equals(GameState.RUNNING))
        {
            Time.timeScale = 0.0f;
            gameState = GameState.PAUSED;
            if(OnGamePaused != null)
                OnGamePaused();

            return true;
        }

        return false;
    }
    public static bool ResumeGame()
    {
        // Also accepts GAME_OVER, so the game can return to RUNNING after a death; COMPLETED
        // cannot be resumed.
        if (gameState.Equals(GameState.PAUSED) || gameState.Equals(GameState.GAME_OVER))
        {
            Time.timeScale = 1.0f;
            gameState = GameState.RUNNING;

            if (OnGameResumed != null)
                OnGameResumed();
            
            return true;
        }

        return false;
    }

    public static bool GameOver()
    {
        // Only RUNNING can end, so repeated calls return false and do not fire OnGameOver again.
        if (gameState.Equals(GameState.RUNNING))
        {
            gameState = GameState.GAME_OVER;

            if (OnGameOver != null)
                OnGameOver();

            return true;
        }

        return false;
    }

    public static bool GameCompleted()
    {
        // Same guard as GameOver: completion is accepted only from RUNNING and fires its delegate
        // once.
        if (gameState.Equals(GameState.RUNNING))
        {
            gameState = GameState.COMPLETED;

            if(OnGameCompleted != null)
                OnGameCompleted();

            return true;
        }

        return false;
    }

    #endregion

    #region GameData_Modifications

    /// <summary>
    /// worldId -1 is skipped as no world. The score is written without comparing it to the stored
    /// record, so any such comparison is left to the caller.
    /// </summary>
    public static void SetNewRecord(int worldId, uint levelId, uint score)
    {
        if (worldId != -1)
        {
            GameDataController.gameData.playerRecords[worldId, levelId] = score;
            Debug.Log("New record of " + score + " points on level [" + worldId + ", " + levelId + "]");
        }
    }

    public static void AddGold(uint gold)
    {
        GameDataController.gameData.goldCurrency += gold;
        Debug.Log("Added " + gold + " gold. Total gold " + GameDataController.gameData.goldCurrency);
    }

    /// <summary>
    /// Taking more gold than held leaves 0, as SubtractDiamonds does.
    /// </summary>
    public static void SubstractGold(uint gold)
    {
        // The check comes before subtracting because goldCurrency is unsigned: 30 minus 50 would
        // wrap to a huge value instead of going below zero.
        if (gold > GameDataController.gameData.goldCurrency)
        {
            GameDataController.gameData.goldCurrency = 0;
        }
        else
        {
            GameDataController.gameData.goldCurrency -= gold;
        }
        Debug.Log("Substracted " + gold + " gold. Total gold " + GameDataController.gameData.goldCurrency);
    }

    public static void AddDiamonds(int diamonds)
    {
        // A negative amount removes diamonds, clamped at zero: with 3 held, AddDiamonds(-5) turns
        // -5 into 5, finds it larger than 3 and sets the total to 0.
        if (diamonds < 0)
        {
            uint substract = (uint)(-1 * diamonds);
            if (substract > GameDataController.gameData.diamondCurrency)
            {
                GameDataController.gameData.diamondCurrency = 0;
            }
            else
            {
                GameDataController.gameData.diamondCurrency -= substract;
            }
        }
        else
        {
            GameDataController.gameData.diamondCurrency += (uint)diamonds;
        }
        Debug.Log("Added " + diamonds + " diamonds. Total diamonds " + GameDataController.gameData.diamondCurrency);
    }

    public static void AddDiamondsToQueue(int diamonds)
    {
        // diamondQueue is a signed counter kept beside diamondCurrency; the reward and purchase
        // paths in this class change both by the same amount.
        GameDataController.gameData.diamondQueue += diamonds;
        Debug.Log("Added " + diamonds + " diamonds to queue. Total diamonds " + GameDataController.gameData.diamondQueue);
    }

    public static void SubtractDiamonds(int diamonds)
    {
        // Works out the remainder as a signed int so a result below zero can be detected: 2 held
        // minus 5 gives -3, and the total becomes 0.
        int check = (int)GameDataController.gameData.diamondCurrency - diamonds;
        if (check >= 0)
        {
            GameDataController.gameData.diamondCurrency -= (uint)diamonds;
        }
        else
        {
            GameDataController.gameData.diamondCurrency = 0;
        }
        Debug.Log("Substracted " + diamonds + " diamonds. Total diamonds " + GameDataController.gameData.diamondCurrency);
    }

    public static void SubtractDiamondsToQueue(int diamonds)
    {
        GameDataController.gameData.diamondQueue -= diamonds;
        Debug.Log("Substracted " + diamonds + " diamonds to queue. Total diamonds " + GameDataController.gameData.diamondQueue);
    }

    public static bool BuyWithDiamonds(uint diamonds)
    {
        // Refuses without any change when the balance is short. Otherwise it removes the price
        // from both currency and queue, so with 5 held, a price of 3 leaves 2 and returns true.
        if (GameDataController.gameData.diamondCurrency < diamonds)
        {
            return false;
        }

        SubtractDiamonds((int)diamonds);
        SubtractDiamondsToQueue((int)diamonds);
        return true;
    }

    public static bool SetSpecialLevelCompleted(int id)
    {
        // An id at or past the saved array length returns false instead of writing.
        if (id >= GameDataController.gameData.specialLevelsCompleted.Length)
        {
            return false;
        }

        GameDataController.gameData.specialLevelsCompleted[id] = true;
        return true;
    }

    /// <summary>
    /// The idol is counted even if it is not in levelIdols; only listed idols get their idolsCheck
    /// slot set. OnIdolTaken subscribers are notified after the count rises.
    /// </summary>
    public void IncrementIdolCounter(IdolItem idol)
    {
        int index = this.levelIdols.IndexOf(idol);
        if (index != -1)
        {
            idolsCheck[index] = true;
        }

        this.m_idolCounter++;
        OnIdolTaken();
        Debug.Log("Idol counter: " + m_idolCounter);
    }

    /// <summary>
    /// Marks the idol fragment in the saved idols grid and returns true only the first time.
    /// Already-taken idols and worldId -1 return false, so the result tells whether the idol is
    /// new.
    /// </summary>
    public static bool CheckIdol(int worldId, uint type, uint fragment)
    {
        if (worldId != -1)
        {
            if (!GameDataController.gameData.idols[worldId, type, fragment])
            {
                GameDataController.gameData.idols[worldId, type, fragment] = true;
                Debug.Log("New idol [" + worldId + ", " + type + ", " + fragment + "] taken");
                return true;
            }
            else
            {
                Debug.Log("Idol [" + worldId + ", " + type + ", " + fragment + "] already taken");
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Score must beat its threshold strictly, while idols only need to reach theirs. Normal levels
    /// earn at least one star: with three stars at 1000 points and 4 idols and two stars at 500 and
    /// 2, a run of 1200 points and 3 idols fails the first test and gets 2.
    /// </summary>
    public int CheckStars()
    {
        float score = scoreController.totalScore;

        // Special levels earn at most one star. If the requisites fail or are missing,
        // m_earnedStars keeps its earlier value, which is 0 on a fresh run.
        if (this.specialLevel)
        {
            if(this.specialLevelRequisites != null && score > this.specialLevelRequisites.score && m_idolCounter >= this.specialLevelRequisites.idols)
            {
                this.m_earnedStars = 1;
            }

            Debug.Log("Special level STAR: " + m_earnedStars);
            return this.m_earnedStars;
        }

        this.m_earnedStars = 1;

        if (score > this.threeStarsScore && m_idolCounter >= this.threeStarsIdols)
        {
            this.m_earnedStars = 3;
        }
        else if (score > this.twoStarsScore && m_idolCounter >= this.twoStarsIdols)
        {
            this.m_earnedStars = 2;
        }

        return this.m_earnedStars;
    }
    /// <summary>
    /// Reads m_earnedStars as set by CheckStars, so CheckStars has to run first.
    /// </summary>
    public void UpdateStars()
    {
        if (this.specialLevel)
        {
            // The diamond reward is paid only the first time a special level is completed with a
            // star; the completed flag set afterwards stops repeat payments.
            bool alreadyDone = GameDataController.gameData.specialLevelsCompleted[this.specialLevelRequisites.levelId];
            if (!alreadyDone && this.m_earnedStars >= 1)
            {
                AddDiamonds(this.specialLevelRequisites.diamondReward);
                AddDiamondsToQueue(this.specialLevelRequisites.diamondReward);
                if (!SetSpecialLevelCompleted(this.specialLevelRequisites.levelId))
                {
                    Debug.LogWarning("Couldn't save special level as completed");
                }
            }
        }
        else if (GameDataController.gameData.stars[this.worldId, this.levelId] < this.m_earnedStars)
        {
            // Pays one diamond per star above the stored best: a stored 1 and an earned 3 adds 2
            // diamonds and stores 3. Equal or lower results pay nothing.
            int diamondDifference = this.m_earnedStars - GameDataController.gameData.stars[this.worldId, this.levelId];
            AddDiamonds(diamondDifference);
            AddDiamondsToQueue(diamondDifference);
            GameDataController.gameData.stars[this.worldId, this.levelId] = (ushort)this.m_earnedStars;
            Debug.Log("NEW BEST stars achieved: " + this.m_earnedStars);
        }
        else
        {
            Debug.Log("EQUAL or WORSE stars achieved: " + this.m_earnedStars);
        }
    }

    /// <summary>
    /// Scans for entries whose world matches and takes the level at position levelId. If several
    /// entries match, the last one wins; if none match, the four threshold fields keep their
    /// inspector values.
    /// </summary>
    private void GetStarsRequisites()
    {
        int total = this.starsRequisites.worldStarsRequisites.Count;
        for (int i = 0; i < total; i++)
        {
            if (this.starsRequisites.worldStarsRequisites[i].world == this.world)
            {
                int totalLevels = this.starsRequisites.worldStarsRequisites[i].levelRequisites.Count;
                for (int j = 0; j < totalLevels; j++)
                {
                    if (j == this.levelId)
                    {
                        StarsRequisites.LevelRequisite requisite = this.starsRequisites.worldStarsRequisites[i].levelRequisites[j];

                        this.twoStarsScore = requisite.twoStarsRequisite.score;
                        this.twoStarsIdols = requisite.twoStarsRequisite.idols;

                        this.threeStarsScore = requisite.threeStarsRequisite.score;
                        this.threeStarsIdols = requisite.threeStarsRequisite.idols;
                    }
                }
            }
        }
    }

    #endregion

    void OnApplicationPause()
    {
        // Saves game data on each pause message from the platform, such as the app going to the
        // background.
        GameDataController.Save();
    }

    #region Player_respawn

    /// <summary>
    /// Reloads the current level through the LoadScreen scene by setting both the previous and next
    /// scene to the same index. The static checkpoint state survives the load, so the next Awake
    /// places the player at the active checkpoint.
    /// </summary>
    public void Respawn()
    {
        int currentScene;

        // With no bundle scene list, an empty list or world 0 selected, the build index is used.
        // Otherwise the index is the scene's position by name in the bundle list, special or
        // normal, and fromBundle is set for the loader.
        if (BundleManager.scenesList == null)
        {
            currentScene = SceneManager.GetActiveScene().buildIndex;
        }
        else
        {
            if (BundleManager.scenesList.Count == 0 || LoadSc.worldSelected == 0)
            {
                currentScene = SceneManager.GetActiveScene().buildIndex;
            }
            else
            {
                if (this.specialLevel)
                {
                    currentScene = BundleManager.specialScenesList.IndexOf(SceneManager.GetActiveScene().name);
                    LoadSc.specialPrevLevelScene = true;
                    LoadSc.specialNextLevelScene = true;
                }
                else
                {
                    currentScene = BundleManager.scenesList.IndexOf(SceneManager.GetActiveScene().name);
                }

                LoadSc.fromBundle = true;
            }
        }

        LoadSc.prevScene = currentScene;
        LoadSc.nextScene = currentScene;

        SceneManager.LoadSceneAsync("LoadScreen");
    }

    public void TryAgain()
    {
        // With a respawn location, the whole player setup moves there and the player and camera
        // children get back the local transforms saved in Start; the start platform is hidden if
        // shown. Without one, the player revives where it died after nearby dangerous entities are
        // disabled, and the camera arm regains the offset it lost on death.
        if (this.respawnLocation != null)
        {
            playerSetup.transform.position = this.respawnLocation.position;
            playerSetup.transform.rotation = this.respawnLocation.rotation;

            playerMovementController.transform.localPosition = this.initPlayerPos;
            playerMovementController.transform.localRotation = this.initPlayerRot;

            cameraMovementController.transform.localPosition = this.initCameraArmPos;
            cameraMovementController.transform.localRotation = this.initCameraArmRot;

            cameraFollowingController.transform.localPosition = this.initCameraPos;
            cameraFollowingController.transform.localRotation = this.initCameraRot;

            if (playerCinematicController.startPlatform.activeSelf)
            {
                playerCinematicController.startPlatform.SetActive(false);
            }

        }
        else
        {
            GetAndDisableNearbyEntities(playerHealth.transform.position);
            cameraMovementController.transform.position += cameraMovementController.transform.forward * cameraDeathOffset;
        }

        playerMovementController.ResetPosition();

        playerHealth.RevivePlayer();

        playerHealth.gameObject.SetActive(true);

        
    }

    private void GetAndDisableNearbyEntities(Vector3 centerPosition)
    {
        // Layer mask -1 covers all layers, and trigger colliders are included, within 40 units.
        // Each collider's RoadEntity is looked up through its parents, and only entities marked
        // DANGEROUS are disabled.
        Collider[] enemiesColliders = Physics.OverlapSphere(centerPosition, 40.0f, -1, QueryTriggerInteraction.Collide);

        foreach (Collider col in enemiesColliders)
        {
            RoadEntity entity = col.GetComponentInParent<RoadEntity>();

            if (entity != null && entity.threatLevel.Equals(RoadEntity.ThreatLevel.DANGEROUS))
            {
                entity.gameObject.SetActive(false);
            }
        }
    }

    public void SetRespawnLocation(Transform location)
    {
        this.respawnLocation = location;
    }

    /// <summary>
    /// null clears the saved state. Otherwise the snapshot is taken now and the index is the
    /// checkpoint's position in the sorted list; a checkpoint missing from the list gives -1, the
    /// same as none.
    /// </summary>
    public void SetCheckpoint(CheckpointArea checkpoint)
    {
        if (checkpoint == null)
        {
            actualPlayerState = null;
            _activeCheckpoint = -1;
        }
        else
        {
            actualPlayerState = GetPlayerState();
            int index = this.checkpoints.IndexOf(checkpoint);
            _activeCheckpoint = index;
        }
    }

    /// <summary>
    /// Captures mount, score, multiplier, idol count, progression, fog and music layers, which
    /// SetPlayerOnCheckpoint writes back after the reload.
    /// </summary>
    public PlayerCheckpointState GetPlayerState()
    {
        PlayerCheckpointState playerState = new PlayerCheckpointState();
        playerState.mount = this.mounts.mounts[this.mounts.activeMount].mountType;
        playerState.score = this.scoreController.totalScore;
        playerState.multiplier = this.scoreController.multiplier;
        playerState.idolCounter = this.m_idolCounter;
        playerState.levelProgression = this.progressionBar.actualProgression;
        if (this.fogPlane != null)
        {
            // A fade of exactly 0 is saved as fog on and 1 as fog off; any value in between leaves
            // activeFog as the new object holds it.
            float alpha = fogPlane.sharedMaterial.GetFloat("_GlobalFade");
            if (alpha == 0)
            {
                playerState.activeFog = true;
            }
            else if (alpha == 1)
            {
                playerState.activeFog = false;
            }
        }
        if (inGameSound != null)
        {
            playerState.soundBaseLayerLoop = this.inGameSound.layerBase.activeClip;
            playerState.soundLayer1Loop = this.inGameSound.layer1.activeClip;
            playerState.soundLayer2Loop = this.inGameSound.layer2.activeClip;
            playerState.soundExtraLayerLoop = this.inGameSound.layerExtra.activeClip;
        }

        return playerState;
    }

    /// <summary>
    /// Called from Awake only when activeCheckpoint is not -1, and it needs the actualPlayerState
    /// saved by the same SetCheckpoint call.
    /// </summary>
    public void SetPlayerOnCheckpoint()
    {
        this.playerCinematicController.initLevel = false;
        // Disabling the reached checkpoint keeps its trigger from calling SetCheckpoint again
        // during this run.
        checkpoints[activeCheckpoint].gameObject.SetActive(false);
        playerSetup.transform.position = checkpoints[activeCheckpoint].respawnLocation.position;
        playerSetup.transform.rotation = checkpoints[activeCheckpoint].respawnLocation.rotation;

        this.scoreController.totalScore = actualPlayerState.score;
        this.scoreController.multiplier = actualPlayerState.multiplier;

        this.m_idolCounter = actualPlayerState.idolCounter;

        playerMovementController.ChangeMount(actualPlayerState.mount);

        this.progressionBar.actualProgression = actualPlayerState.levelProgression;

        if (fogPlane != null)
        {
            if (actualPlayerState.activeFog)
            {
                fogPlane.sharedMaterial.SetFloat("_GlobalFade", 0);
            }
            else
            {
                fogPlane.sharedMaterial.SetFloat("_GlobalFade", 1);
            }
        }

        if (this.inGameSound != null)
        {
            // Copies the saved clips into the sound component's init fields; this runs during
            // Awake, before the scene's Start methods.
            this.inGameSound.initLoopLayerBase = actualPlayerState.soundBaseLayerLoop;
            this.inGameSound.initLoopLayer1 = actualPlayerState.soundLayer1Loop;
            this.inGameSound.initLoopLayer2 = actualPlayerState.soundLayer2Loop;
            this.inGameSound.initLoopLayerExtra = actualPlayerState.soundExtraLayerLoop;
        }
    }

    #endregion
}
