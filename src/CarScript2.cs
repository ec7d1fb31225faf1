/*
 * Runs an endless road-driving game as one Unity component. Start reads obstacle layouts from a
 * comma-separated text asset, names and prepares ten road modules and four themed scenery sets,
 * then lays out the first two modules. Each frame, Update handles menus and input, animates
 * effects, spawns rows of pickups from the current layout, drains the energy value progress, and
 * places the car by sampling the module path meshes through smoothPointOnTrack. It then calls
 * moveCamera and updateCarMath, which advances pathProgress and calls spawnNextModuleNoInstance
 * when the current module runs out. All motion is stepped per frame without delta time, and many
 * values are public statics shared with other scripts.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class CarScript2 : MonoBehaviour
{
    public Texture2D text2D;

    /// <summary>
    /// Created and initialised in Start; onLoginSuccess uses it to post the score.
    /// </summary>
    private FacebookPlugin facebookPlugin;

    public string FACEBOOK_ID = "YOUR_FACEBOOK_APP_ID";

    private bool isLoggedIn;

    /// <summary>
    /// Holds the received player name behind a fixed prefix, set by onGetPlayerNameComplete.
    /// </summary>
    private string palyerName = "PlayerName";

    /// <summary>
    /// Start raises this object by 20, enlarges it by 3 and hides it. Once meters passes highScore,
    /// Update shows it and eases it back to the saved starsPos and starsScale.
    /// </summary>
    public Transform stars;

    private Vector3 starsPos;

    private Vector3 starsScale;

    /// <summary>
    /// Moved on a fixed frame timeline driven by firstTutorial in Update, and hidden after frame
    /// 475.
    /// </summary>
    public Transform accelerometerTip;

    [NonSerialized]
    public static int cheat;

    public Transform highScoreObj;

    public Transform startObj;

    public Transform pauseObj;

    public Transform flash;

    /// <summary>
    /// When nonzero, Start creates the music source with the track picked by MusicMenuScript.music.
    /// </summary>
    public int soundEnabled = 1;

    public Transform skySphere;

    public AudioClip menuBack;

    public AudioClip menuConfirm;

    public AudioClip menuUp;

    public AudioClip gameOverSound2;

    public AudioClip gameOverSound;

    public AudioClip threeTwoOne;

    public AudioClip gameMusic;

    public AudioClip gameMusic1;

    public AudioClip gameMusic2;

    public AudioClip gameMusic3;

    public AudioClip gameMusic4;

    public AudioClip transitionSound;

    public AudioClip haveABreakSound;

    public AudioClip lowEnergySound;

    public AudioClip goSound;

    public AudioClip newRecordSound;

    public AudioClip engineSound;

    public AudioClip accelerationSound;

    public AudioClip brakeSound;

    public TextAsset asset;

    public Material skyboxMaterial0;

    public Material skyboxMaterial1;

    public Material skyboxMaterial2;

    public Material skyboxMaterial3;

    [NonSerialized]
    public static float progress = 1f;

    /// <summary>
    /// Number of levelProgress units one themed level lasts before updateCarMath forces a
    /// transition module.
    /// </summary>
    public float levelLength = 2000f;

    public Transform bum;

    public Transform flow;

    public Transform rightTrail;

    public Transform leftTrail;

    public Material asphaltMaterial0;

    public Material asphaltMaterial1;

    public Material asphaltMaterial2;

    public Material asphaltMaterial3;

    public Material asphaltMaterial4;

    public Material guardRailMaterial0;

    public Material guardRailMaterial1;

    public Material guardRailMaterial2;

    public Material guardRailMaterial3;

    public Material guardRailMaterial4;

    public Transform transitionModule;

    [NonSerialized]
    public static Vector3 explosionPoint = new Vector3(0f, 0f, 0f);

    [NonSerialized]
    public static float globalSpeed = 3f;

    [NonSerialized]
    public static float initialOffset = 40f;

    /// <summary>
    /// Degrees of yaw per unit of steeringInput, applied in updateCarMath.
    /// </summary>
    public float steerDegrees = 40f;

    /// <summary>
    /// Gain that turns the gap between pathXOffset and inputPathOffset into steeringInput.
    /// </summary>
    public float steerAdjust = 0.75f;

    /// <summary>
    /// Target sideways position built from keyboard and accelerometer input, clamped to plus or
    /// minus pathXLimit.
    /// </summary>
    private float inputPathOffset;

    /// <summary>
    /// Energy taken from progress on each frame without turbo, outside the transition module.
    /// </summary>
    public float energyDecrement = 0.000333f;

    public float sensibility = 1f;

    public float speed = 3f;

    public int lanes = 5;

    public float lanesSize = 0.15f;

    public int randomLevel1 = 3;

    public int randomLevel2 = 3;

    private int obstaclesForModule;

    public float difficultyRatio = 3000f;

    public int initialDifficulty = 2;

    public float pathRandomness = 2f;

    [NonSerialized]
    public static float turbo;

    [NonSerialized]
    public static float shadingOverride;

    private float turboglobalSpeed = 0.05f;

    private float turboTime = 0.999f;

    [NonSerialized]
    public static float invulnerability;

    [NonSerialized]
    public static float gameOverRallenty = 1f;

    /// <summary>
    /// Distance driven in the current level, with the same step as meters but without
    /// gameOverRallenty, and counted during the tutorial too.
    /// </summary>
    public float levelProgress;

    public int currentLevel;

    /// <summary>
    /// Set to 1 by updateCarMath when a level ends, so the next spawnNextModuleNoInstance places
    /// module 6 with the transition scenery. Cleared again right after that swap.
    /// </summary>
    public int forceTransitionModule;

    /// <summary>
    /// Module swaps left in a transition sequence. Update spawns rows only while it is below 1.
    /// </summary>
    public int noSpawn;

    public Transform carModel;

    public Transform glowsModel;

    public Transform obstacleObject;

    public Transform boostObject;

    public Transform energyObject;

    public Transform fullEnergyObject;

    public Transform explosionObject;

    public Vector3 obstacleObjectPosition;

    /// <summary>
    /// Objects spawned since the last module swap. At each swap they move into lastObstaclesBuffer,
    /// whose previous contents are destroyed, so each object lives through two swaps.
    /// </summary>
    private Array obstaclesBuffer = new Array();

    private Array lastObstaclesBuffer = new Array();

    public Camera mainCamera;

    /// <summary>
    /// When nonzero, every module choice becomes forceRand - 1.
    /// </summary>
    private int forceRand;

    private int pathSegmentIndex;

    /// <summary>
    /// Car position along the current module in segments. The integer part picks the segment
    /// between vertex k and k+1 on each road edge, and the fraction interpolates inside that
    /// segment.
    /// </summary>
    private float pathProgress;

    /// <summary>
    /// pathProgress as it stood before updateCarMath advanced it, used to detect the frame on which
    /// it crosses 4.
    /// </summary>
    private float lastPathProgress;

    private int nextPathSegmentIndex;

    private float nextPathProgress;

    /// <summary>
    /// Sideways car position between -pathXLimit and pathXLimit. Update maps it to the across-road
    /// fraction 1 - (pathXOffset + 1) / 2: 0 gives 0.5 (centre) and 0.8 gives 0.1.
    /// </summary>
    private float pathXOffset;

    private float pathXLimit = 0.8f;

    private float carOrientation;

    private float pathProgressglobalSpeed = 0f;

    private float accelerometerSensibility = 2f;

    private Vector3 zeroAc;

    private Vector3 curAc;

    private float sensH = 10f;

    private float sensV = 10f;

    private float smooth = 0.1f;

    private float GetAxisH;

    private float GetAxisV;

    [NonSerialized]
    public static float meters;

    private Vector2 pos = new Vector2(416f, 32f);

    private Vector2 size = new Vector2(128f, 32f);

    public Texture2D progressBarEmpty;

    public Texture2D progressBarFull;

    [NonSerialized]
    public static int gameOver;

    [NonSerialized]
    public static float explosion;

    [NonSerialized]
    public static int tutorial;

    [NonSerialized]
    public static int tutorialProgress;

    [NonSerialized]
    public static float highScore;

    [NonSerialized]
    public static float steeringInput;

    private float smoothSteeringInput;

    private float drifting;

    private float drift;

    private float driftBuffer;

    private float driftIncrement;

    private float lastDriftIncrement;

    [NonSerialized]
    public static float pathCurvature;

    /// <summary>
    /// Dot product of the car's forward with tangent, taken after placement each frame and fed into
    /// driftBuffer.
    /// </summary>
    private float roadDotProduct;

    private float smoothRoadDotProduct;

    /// <summary>
    /// Per theme (indices 0 to 3 are filled), the scenery object names from setModulesAssets.
    /// levelsObjects holds the found objects in the same order.
    /// </summary>
    private Array[] levels;

    private Array[] levelsObjects;

    /// <summary>
    /// Names of the ten module objects ("1" to "10"). Index i in this list, in paths and in levels
    /// matches the child suffix i + 1.
    /// </summary>
    private Array modules = new Array();

    private Array paths = new Array();

    /// <summary>
    /// Per module: world length of one path edge divided by its vertex count per edge.
    /// updateCarMath divides the speed by it, so longer segments are crossed in more frames.
    /// </summary>
    private float[] pathRatio;

    /// <summary>
    /// Vertex count per edge of each module's path mesh.
    /// </summary>
    private float[] pathLength;

    private Array moduleObjects = new Array();

    private Array pathObjects = new Array();

    /// <summary>
    /// MeshFilter of each module's path object, indexed like modules.
    /// </summary>
    private Array meshes = new Array();

    /// <summary>
    /// Three-module window. The car drives on road, nextRoad sits at its end, and previousRoad is
    /// kept so negative progress can still be sampled; updateCarMath hides it once the car is 4
    /// segments into road.
    /// </summary>
    private GameObject road;

    private GameObject nextRoad;

    private GameObject previousRoad;

    private int roadModule;

    private int nextRoadModule;

    private int previousRoadModule;

    public GameObject level;

    public GameObject nextLevel;

    public GameObject previousLevel;

    private int roadHalfSegmentsCount;

    private Vector3 positionBuffer;

    private Vector3 aimBuffer;

    /// <summary>
    /// Up vector of the car's frame, smoothed in Update. setCamera also writes it, and moveCamera
    /// orbits around it at game over.
    /// </summary>
    [NonSerialized]
    public static Vector3 binormal;

    /// <summary>
    /// In this code tangent runs across the road from the first path edge to the second, and normal
    /// runs along it. Update smooths both by 20% per frame.
    /// </summary>
    private Vector3 tangent;

    private Vector3 normal;

    private Vector3 cameraPositionBackup;

    private float cameraTranslation;

    private float smoothZoom = 1f;

    private Vector3 cameraPositionBackupAnimation = new Vector3(50f, 10f, 202.83363f);

    /// <summary>
    /// Direction the car faces. updateCarMath rebuilds it each frame from the road frame plus
    /// steering, and Update aims the car along it.
    /// </summary>
    private Vector3 carOrientationVector = new Vector3(0f, 0f, 1f);

    private Vector3 carOrientationTangentVector = new Vector3(1f, 0f, 0f);

    /// <summary>
    /// Spring-damped factor that eases from 1 toward 0 as progress falls from 0 to -0.1. moveCamera
    /// uses it to pull the camera in and narrow the view at the end of a run.
    /// </summary>
    public float gameover_modulate_target = 1f;

    public float gameover_modulate = 1f;

    public float gameover_modulate_spring;

    private float gameOverCamera;

    /// <summary>
    /// The two copies instantiated by generateFirstModules. updateCarMath destroys them one at a
    /// time, together with their scenery copies, on later crossings of segment 4.
    /// </summary>
    public object firstOne;

    public object secondOne;

    private GameObject firstAmbient;

    private GameObject secondAmbient;

    public string fileName = "levelData.txt";

    /// <summary>
    /// Obstacle layouts read in Start. Each holds 125 string cells, 25 rows of 5 lanes.
    /// objectsMatricesDifficulty holds each layout's difficulty and has room for 128 layouts.
    /// </summary>
    private Array[] objectsMatrices;

    private int[] objectsMatricesDifficulty;

    /// <summary>
    /// Accumulates spawningTime each frame. Each time it passes 1, one row spawns and 1 is taken
    /// off, so at 0.0333 a row comes about every 30 frames.
    /// </summary>
    public float obstacleTime;

    /// <summary>
    /// Row of the current layout to spawn next, from 0 to 24.
    /// </summary>
    public int obstacleIncrement;

    private AudioSource engineSource;

    private AudioSource musicSource;

    private AudioSource accelerationSource;

    public int facebookShared;

    /// <summary>
    /// Life of the new-record badge. It is set to 1 at the record and lowered by 0.00625 per frame,
    /// 160 frames in all, and the badge shrinks during its last 0.125.
    /// </summary>
    private float highScoreTime;

    private float glowAnimation;

    private float gameOverTurnLerp;

    private float gameOverTurn;

    private int currentMatrix;

    /// <summary>
    /// Difficulty that a newly chosen layout must match. It starts at 1 and rises by one per level,
    /// up to 4.
    /// </summary>
    public int currentDifficulty = 1;

    public float spawningTime = 0.0333f;

    public float spawningLine = 10f;

    /// <summary>
    /// Frame counter. The intro animation in Update only runs once it is at least 0, so a negative
    /// Inspector value delays the intro.
    /// </summary>
    public int fadingWait;

    /// <summary>
    /// Frame counter for the low-energy warnings, reset after each full cycle.
    /// </summary>
    public int warningSoundsGap;

    /// <summary>
    /// Glow colour sent to glowsModel each frame. TurboColor, EnergyColor and ExplosionColor set a
    /// flash colour that Update eases back to the base colour by 2.5% per frame.
    /// </summary>
    public Vector4 linesColor = new Vector4(0f, 0.156f, 0.745f, 1f);

    /// <summary>
    /// Opacity of the flash overlay. It rises while the transition scenery is the current level and
    /// falls otherwise.
    /// </summary>
    private float flashTimer;

    [NonSerialized]
    public static int paused;

    private RaycastHit hit;

    private Ray ray;

    private float startAnim;

    private int startCounter;

    [NonSerialized]
    public static int pauseMenuSelection;

    private float saturationAnimation;

    private float targetSaturationBuffer;

    [NonSerialized]
    public static float alertOpacity;

    /// <summary>
    /// Frame counter since start. It drives the accelerometer tip timeline, the tutorial spawn
    /// window (frames 201 to 399) and the red low-energy pulse.
    /// </summary>
    private int firstTutorial;

    public virtual void onGetPlayerNameComplete(string name)
    {
        palyerName = RuntimeServices.op_Addition("PlayerName = ", name);
    }

    /// <summary>
    /// Adds the three handlers to the static plugin events. OnDisable removes the same handlers, so
    /// each enable and disable pair leaves the event lists as they were.
    /// </summary>
    public virtual void OnEnable()
    {
        FacebookEventManager.onLoginSuccess = (FacebookEventManager.FacebookEventHandler)Delegate.Combine(FacebookEventManager.onLoginSuccess, new FacebookEventManager.FacebookEventHandler(onLoginSuccess));
        FacebookEventManager.onLogoutFinish = (FacebookEventManager.FacebookEventHandler)Delegate.Combine(FacebookEventManager.onLogoutFinish, new FacebookEventManager.FacebookEventHandler(onLogoutFinish));
        FacebookEventManager.onGetPlayerNameComplete = (FacebookEventManager.FacebookResultEventHandler)Delegate.Combine(FacebookEventManager.onGetPlayerNameComplete, new FacebookEventManager.FacebookResultEventHandler(onGetPlayerNameComplete));
    }

    public virtual void OnDisable()
    {
        FacebookEventManager.onLoginSuccess = (FacebookEventManager.FacebookEventHandler)Delegate.Remove(FacebookEventManager.onLoginSuccess, new FacebookEventManager.FacebookEventHandler(onLoginSuccess));
        FacebookEventManager.onLogoutFinish = (FacebookEventManager.FacebookEventHandler)Delegate.Remove(FacebookEventManager.onLogoutFinish, new FacebookEventManager.FacebookEventHandler(onLogoutFinish));
        FacebookEventManager.onGetPlayerNameComplete = (FacebookEventManager.FacebookResultEventHandler)Delegate.Remove(FacebookEventManager.onGetPlayerNameComplete, new FacebookEventManager.FacebookResultEventHandler(onGetPlayerNameComplete));
    }

    /// <summary>
    /// Marks the session as logged in and posts a wall message with a fixed text that includes the
    /// current meters.
    /// </summary>
    public virtual void onLoginSuccess()
    {
        print("onLoginSuccess");
        isLoggedIn = true;
        var text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Il tuo punteggio é ", meters), " metri\nIl traguardo non é il punto d’arrivo, é dove inizia la sfida.\nTordavik 208,\nesperienza mozzafiato.");

        facebookPlugin.postMessageOnWall("Tordavik208", "http://share.example/game/sharing.png", "http://brand.example/", "http://brand.example", "LET YOUR BODY DRIVE", text);
    }

    public virtual void onLogoutFinish()
    {
        isLoggedIn = false;
    }

    /// <summary>
    /// Changes the shared Label style of the current skin on every call (centred, size 24), so
    /// other labels drawn with that skin pick up the same settings. Both labels use the same
    /// bottom-centre rectangle.
    /// </summary>
    public virtual void OnGUI()
    {
        var guiStyle = GUI.skin.GetStyle("Label");
        guiStyle.alignment = TextAnchor.UpperCenter;
        guiStyle.fontSize = 24;
        if (tutorial != 0)
            GUI.Label(new Rect(Screen.width / 2 - 128, Screen.height - 32, 256, 128),
                    "Tutorial: Take 10 energies consecutively!", guiStyle);
        if (tutorialProgress >= 20)
            GUI.Label(new Rect(Screen.width / 2 - 128, Screen.height - 32, 256, 128), "WELL DONE!", guiStyle);
    }

    /// <summary>
    /// Resets per-run state; Start calls it after creating the audio sources. The record comes from
    /// PlayerPrefs, which returns 0 for a missing key, and energy starts at 0.5.
    /// </summary>
    public virtual void resetVariables()
    {
        highScore = PlayerPrefs.GetFloat("HighScore");
        Debug.Log(RuntimeServices.op_Addition("HighScore! -> ", highScore));
        initialOffset = 40f;
        paused = 0;
        inputPathOffset = 0f;
        obstaclesForModule = 0;
        difficultyRatio = 3000f;
        initialDifficulty = 2;
        pathRandomness = 2f;
        turbo = 0f;
        turboglobalSpeed = 0.05f;
        turboTime = 0.999f;
        invulnerability = 0f;
        levelProgress = 0f;
        currentLevel = 0;
        forceTransitionModule = 0;
        noSpawn = 0;
        forceRand = 0;
        pathSegmentIndex = 0;
        pathProgress = 0f;
        lastPathProgress = 0f;
        nextPathSegmentIndex = 0;
        nextPathProgress = 0f;
        pathXOffset = 0f;
        carOrientation = 0f;
        pathProgressglobalSpeed = 0f;
        sensH = 10f;
        sensV = 10f;
        smooth = 0.1f;
        GetAxisH = 0f;
        GetAxisV = 0f;
        meters = 0f;
        progress = 0.5f;
        pos = new Vector2(416f, 32f);
        size = new Vector2(128f, 32f);
        gameOver = 0;
        explosion = 0f;
        explosionPoint = new Vector3(0f, 0f, 0f);
    }

    public virtual void moveCamera()
    {
        // The target is 1 while progress is at least 0 and 0 at -0.1; at -0.05 it is 0.5. The
        // spring term moves toward a 10% step each frame and is itself lerped, so the value
        // approaches the target with damping instead of jumping.
        gameover_modulate_target = 1f - Mathf.Max(-progress * 10f, 0f);
        gameover_modulate_spring = Mathf.Lerp(gameover_modulate_spring,
                gameover_modulate - Mathf.Lerp(gameover_modulate, gameover_modulate_target, 0.1f), 0.1f);
        gameover_modulate -= gameover_modulate_spring;
        cameraPositionBackup = new Vector3(0, 5.2f, -110);
        cameraPositionBackupAnimation = Vector3.Lerp(cameraPositionBackupAnimation, cameraPositionBackup, 0.01f);
        // The offset used below is this fixed (0, 17, -41) in the car's local space.
        cameraPositionBackupAnimation = new Vector3(0, 17, -41);
        // cameraTranslation follows pathCurvature scaled by -1000, damped to a tenth each frame.
        cameraTranslation += pathCurvature * -1000.0f;
        cameraTranslation *= 0.1f;
        var vector = cameraPositionBackupAnimation;
        smoothZoom = Mathf.Lerp(smoothZoom, turbo, 0.2f);
        // Adds terms scaled by initialOffset to the local offset. At initialOffset 40 they are 20
        // units to the left, 40 ahead and an up term of -2, and they shrink to nothing as the
        // intro ends. gameover_modulate reduces each term to 10 to 20% of its size as a run ends.
        mainCamera.transform.position = transform.TransformPoint(vector)
            + transform.up * (2f - initialOffset * 0.1f - smoothZoom * 0.5f) * (gameover_modulate * 0.9f + 0.1f)
                + transform.right * -initialOffset * 0.5f * (gameover_modulate * 0.8f + 0.2f)
                + transform.forward * initialOffset * (gameover_modulate * 0.8f + 0.2f)
                + transform.forward * -4f;
        var num = 60f;
        // Gives 60 degrees at full modulate and 45 at game over, plus up to 20 more from smoothed
        // turbo.
        mainCamera.fieldOfView = num * (gameover_modulate * 0.25f + 0.75f) + smoothZoom * 20f;
        // After game over, gameOverCamera eases toward -0.1 by 2.5% per frame. The orbit angle
        // max(-gameOverCamera * 23, 0) reaches 2.3, in radians because AxisAngle takes radians,
        // and turns toward the side the car is on.
        if (gameOver != 0)
            gameOverCamera += (-0.1f - gameOverCamera) * 0.025f;
        var quaternion = default(Quaternion);
        var num2 = 1;
        if (pathXOffset < 0)
            num2 = -1;
        quaternion = Quaternion.AxisAngle(binormal, Mathf.Max(-gameOverCamera * 23f, 0f) * num2);
        var quaternion2 = default(Quaternion);
        // Rotates the camera around the car instead of around the world origin. The position is
        // made relative to the car, turned from carOrientationVector to normal and then by the
        // game-over orbit, and moved back.
        quaternion2 = Quaternion.FromToRotation(carOrientationVector, normal);
        quaternion2 *= quaternion;
        mainCamera.transform.position = mainCamera.transform.position - transform.position;
        mainCamera.transform.position = quaternion2 * mainCamera.transform.position;
        mainCamera.transform.position = mainCamera.transform.position + transform.position;
        // Looks at a point above and ahead of the car. During the intro the point moves back by a
        // quarter of initialOffset, and at game over it drops down and back.
        mainCamera.transform.LookAt(transform.position
                + transform.up * 3f * (gameover_modulate * 0.5f + 0.5f)
                + transform.forward * 4f * (gameover_modulate * 0.5f + 0.5f)
                - transform.forward * initialOffset * 0.25f * (gameover_modulate * 0.9f + 0.1f)
                + transform.forward * (1f - gameover_modulate) * -3f, transform.up);
    }

    /// <summary>
    /// Children named "a_" + index get the asphalt material selected by value and children named
    /// "g_" + index the guard-rail material. Values 0 to 3 pick the matching material and any other
    /// value picks set 4, which spawnNextModuleNoInstance uses for the transition module.
    /// </summary>
    public virtual void setRoadMaterial(object gameObj, object index, object value)
    {
        var obj = gameObj;
        // Takes an untyped object and coerces it through the UnityScript runtime, so callers can
        // pass boxed values.
        if (!(gameObj is GameObject))
            obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        var gameObject = (GameObject)obj;
        Transform transform;
        var enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
        while (enumerator.MoveNext())
        {
            var obj2 = enumerator.Current;
            if (!(obj2 is Transform))
                obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
            transform = (Transform)obj2;
            if (transform.name == RuntimeServices.op_Addition("a_", index))
                if (RuntimeServices.EqualityOperator(value, 0))
                {
                    transform.renderer.material = asphaltMaterial0;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 1))
                {
                    transform.renderer.material = asphaltMaterial1;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 2))
                {
                    transform.renderer.material = asphaltMaterial2;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 3))
                {
                    transform.renderer.material = asphaltMaterial3;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else
                {
                    transform.renderer.material = asphaltMaterial4;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
            if (transform.name == RuntimeServices.op_Addition("g_", index))
                if (RuntimeServices.EqualityOperator(value, 0))
                {
                    transform.renderer.material = guardRailMaterial0;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 1))
                {
                    transform.renderer.material = guardRailMaterial1;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 2))
                {
                    transform.renderer.material = guardRailMaterial2;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else if (RuntimeServices.EqualityOperator(value, 3))
                {
                    transform.renderer.material = guardRailMaterial3;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
                else
                {
                    transform.renderer.material = guardRailMaterial4;
                    UnityRuntimeServices.Update(enumerator, transform);
                }
        }
    }

    /// <summary>
    /// Shows or hides every child except the one named "p_" + index, whose renderer is left as it
    /// is. value is unboxed as a boolean.
    /// </summary>
    public virtual void setChildrenRenderer(object gameObj, object index, object value)
    {
        var obj = gameObj;
        if (!(gameObj is GameObject))
            obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        var gameObject = (GameObject)obj;
        Transform transform;
        var enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
        while (enumerator.MoveNext())
        {
            var obj2 = enumerator.Current;
            if (!(obj2 is Transform))
                obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
            transform = (Transform)obj2;
            if (!(transform.name == RuntimeServices.op_Addition("p_", index)))
            {
                transform.renderer.enabled = RuntimeServices.UnboxBoolean(value);
                UnityRuntimeServices.Update(enumerator, transform);
            }
        }
    }

    /// <summary>
    /// Like setChildrenRenderer, but it also leaves the "g_" + index child untouched.
    /// </summary>
    public virtual void setChildrenRendererNoWalls(object gameObj, object index, object value)
    {
        var obj = gameObj;
        if (!(gameObj is GameObject))
            obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        var gameObject = (GameObject)obj;
        Transform transform;
        var enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
        while (enumerator.MoveNext())
        {
            var obj2 = enumerator.Current;
            if (!(obj2 is Transform))
                obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
            transform = (Transform)obj2;
            if (!(transform.name == RuntimeServices.op_Addition("p_", index))
                && !(transform.name == RuntimeServices.op_Addition("g_", index)))
            {
                transform.renderer.enabled = RuntimeServices.UnboxBoolean(value);
                UnityRuntimeServices.Update(enumerator, transform);
            }
        }
    }

    public virtual void setChildrenRendererFlat(object gameObj, object value)
    {
        // Uses an as-cast, so anything that is not a GameObject becomes null before the children
        // are read.
        var gameObject = gameObj as GameObject;
        Transform transform;
        var enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
        while (enumerator.MoveNext())
        {
            var obj = enumerator.Current;
            if (!(obj is Transform))
                obj = RuntimeServices.Coerce(obj, typeof(Transform));
            transform = (Transform)obj;
            transform.renderer.enabled = RuntimeServices.UnboxBoolean(value);
            UnityRuntimeServices.Update(enumerator, transform);
        }
    }

    /// <summary>
    /// Builds the name lists that prepareModulesAssets looks up. levels[0] to levels[3] must exist
    /// first, as Start ensures. For i = 2 this gives module "3", path "p_3" and scenery "s3_l1" to
    /// "s3_l4".
    /// </summary>
    public virtual void setModulesAssets()
    {
        var num = 10;
        int i;
        for (i = 0; i < num; i++)
        {
            modules.Push(RuntimeServices.op_Addition(string.Empty, i + 1));
            paths.Push(RuntimeServices.op_Addition("p_", i + 1));
            levels[0].Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition("s", i + 1), "_l1"));
            levels[1].Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition("s", i + 1), "_l2"));
            levels[2].Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition("s", i + 1), "_l3"));
            levels[3].Push(RuntimeServices.op_Addition(RuntimeServices.op_Addition("s", i + 1), "_l4"));
        }
    }

    /// <summary>
    /// Path meshes store the two road edges as the first and second half of the vertex list, with
    /// vertex k across from vertex k + half. The end point is the world midpoint of the last vertex
    /// of each edge; with 100 vertices, that is vertices 49 and 99.
    /// </summary>
    public virtual Vector3 GetRoadEndPosition()
    {
        var obj = meshes[roadModule];
        if (!(obj is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter = (MeshFilter)obj;
        var gameObject = road;
        var num = meshFilter.mesh.vertices.Length / 2;
        var vector = meshFilter.mesh.vertices[num - 1];
        var vector2 = meshFilter.mesh.vertices[(num * 2) - 1];
        vector = gameObject.transform.TransformPoint(vector);
        vector2 = gameObject.transform.TransformPoint(vector2);
        return Vector3.Lerp(vector, vector2, 0.5f);
    }

    /// <summary>
    /// Orients nextRoad from road's second-to-last vertex pair (48 and 98 with 100 vertices).
    /// nextRoad is moved to the first edge point, turned to look at the other edge point with that
    /// vertex's normal as up, put back at its saved position and turned -90 degrees about y. Only
    /// its rotation changes.
    /// </summary>
    public virtual void GetRoadEndRotation()
    {
        var obj = meshes[roadModule];
        if (!(obj is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter = (MeshFilter)obj;
        var gameObject = road;
        var num = meshFilter.mesh.vertices.Length / 2;
        var vector = meshFilter.mesh.vertices[num - 1 - 1];
        var vector2 = meshFilter.mesh.vertices[(num * 2) - 1 - 1];
        var vector3 = meshFilter.mesh.normals[(num * 2) - 1 - 1];
        vector = gameObject.transform.TransformPoint(vector);
        vector2 = gameObject.transform.TransformPoint(vector2);
        vector3 = road.transform.TransformDirection(vector3);
        var position = nextRoad.transform.position;
        nextRoad.transform.position = vector;
        nextRoad.transform.LookAt(vector2, vector3);
        nextRoad.transform.position = position;
        nextRoad.transform.Rotate(0f, -90f, 0f);
    }

    /// <summary>
    /// Needs the name lists from setModulesAssets. For each module it finds the module and path
    /// objects by name, hides the module's children except its path, keeps the path MeshFilter and
    /// measures the path. It then finds the 40 scenery objects (4 themes by 10 modules), hides them
    /// completely and stores them in levelsObjects.
    /// </summary>
    public virtual void prepareModulesAssets()
    {
        pathRatio = new float[modules.Count];
        pathLength = new float[modules.Count];
        int i;
        for (i = 0; i < modules.Count; i++)
        {
            var obj = paths[i];
            if (!(obj is string))
                obj = RuntimeServices.Coerce(obj, typeof(string));
            var item = GameObject.Find((string)obj);
            pathObjects.Push(item);
            var obj2 = modules[i];
            if (!(obj2 is string))
                obj2 = RuntimeServices.Coerce(obj2, typeof(string));
            GameObject gameObj = GameObject.Find((string)obj2);
            setChildrenRenderer(gameObj, i + 1, false);
            moduleObjects.Push(gameObj);
            var component = (MeshFilter)item.GetComponent("MeshFilter");
            meshes.Push(component);
            var obj3 = paths[i];
            if (!(obj3 is string))
                obj3 = RuntimeServices.Coerce(obj3, typeof(string));
            var gameObject = GameObject.Find((string)obj3);
            var meshFilter = (MeshFilter)gameObject.GetComponent("MeshFilter");
            roadHalfSegmentsCount = meshFilter.mesh.vertices.Length / 2;
            var num = 0f;
            int i2;
            // Adds up distances along the first edge only, from vertex 0 to half - 1. With 50
            // vertices per edge spaced 2 units apart the sum is 98, so pathRatio is 98 / 50 = 1.96
            // and pathLength is 50.
            for (i2 = 0; i2 < roadHalfSegmentsCount - 1; i2++)
                num += Vector3.Distance(gameObject.transform.TransformPoint(meshFilter.mesh.vertices[i2]),
                        gameObject.transform.TransformPoint(meshFilter.mesh.vertices[i2 + 1]));

            pathRatio[i] = num / roadHalfSegmentsCount;
            pathLength[i] = roadHalfSegmentsCount;
        }

        for (i = 0; i < 4; i++)
        {
            var array = levels[i];
            int j;
            for (j = 0; j < modules.Count; j++)
            {
                var obj4 = array[j];
                if (!(obj4 is string))
                    obj4 = RuntimeServices.Coerce(obj4, typeof(string));
                var gameObject2 = GameObject.Find((string)obj4) as GameObject;
                setChildrenRenderer(gameObject2, j + 1, false);
                setChildrenRendererFlat(gameObject2, false);
                levelsObjects[i].Push(gameObject2);
            }
        }
    }

    /// <summary>
    /// Maps progress and offset to a world point on one path mesh. The integer part picks segment
    /// k, the fraction lerps between vertex k and k+1 on each edge, and offset lerps from the first
    /// edge (0) to the second (1). With progress 3.25 and offset 0.5, the result is the midpoint of
    /// the quarter points from 3 to 4 and from 3+half to 4+half. Progress must stay below half - 1;
    /// smoothPointOnTrack handles values outside that range.
    /// </summary>
    public virtual Vector3 obtainPositionOnPath(object gameObject, object meshFilter, object progress, object offset)
    {
        var result = default(Vector3);
        var obj = meshFilter;
        if (!(meshFilter is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter2 = (MeshFilter)obj;
        var obj2 = gameObject;
        if (!(gameObject is GameObject))
            obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
        var gameObj = (GameObject)obj2;
        var num = RuntimeServices.UnboxSingle(progress);
        var origin = default(Vector3);
        var vector2 = default(Vector3);
        var vector3 = default(Vector3);
        var vector4 = default(Vector3);
        var num2 = (int)num;
        var num3 = num;
        num3 -= num2;
        var num4 = meshFilter2.mesh.vertices.Length / 2;
        origin = meshFilter2.mesh.vertices[num2];
        vector2 = meshFilter2.mesh.vertices[num2 + 1];
        vector3 = meshFilter2.mesh.vertices[num2 + num4];
        vector4 = meshFilter2.mesh.vertices[num2 + 1 + num4];
        var p = Vector3.Lerp(origin, vector2, num3);
        var p2 = Vector3.Lerp(vector3, vector4, num3);
        result = Vector3.Lerp(p, p2, RuntimeServices.UnboxSingle(offset));
        return gameObj.transform.TransformPoint(result);
    }

    /// <summary>
    /// Instantiates copies for the first two modules, whereas later swaps reuse the template
    /// objects themselves. road goes at the origin with its level-0 scenery, and nextRoad is placed
    /// and turned at road's end with matching scenery. road is module 1 and nextRoad ends up as
    /// module 7, unless forceRand is set.
    /// </summary>
    public virtual void generateFirstModules()
    {
        roadModule = 1;
        if (forceRand != 0)
            roadModule = forceRand - 1;
        var obj = moduleObjects[roadModule];
        if (!(obj is GameObject))
            obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        var original = (GameObject)obj;
        var item = Instantiate(original) as GameObject;
        firstOne = item;
        road = item;
        road.transform.position = new Vector3(0, 0, 0);
        setChildrenRenderer(road, roadModule + 1, true);
        var array = levelsObjects[0];
        firstAmbient = array[roadModule] as GameObject;
        firstAmbient = Instantiate(firstAmbient) as GameObject;
        setChildrenRendererFlat(firstAmbient, true);
        firstAmbient.transform.position = new Vector3(0, 0, 0);
        nextRoadModule = Random.Range(0, modules.Count);
        if ((nextRoadModule == 1) || (nextRoadModule == 8))
            nextRoadModule = 9;
        nextRoadModule = 7;
        if (forceRand != 0)
            nextRoadModule = forceRand - 1;
        var obj2 = moduleObjects[nextRoadModule];
        if (!(obj2 is GameObject))
            obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
        var original2 = (GameObject)obj2;
        var item2 = Instantiate(original2) as GameObject;
        secondOne = item2;
        nextRoad = item2;
        // The position has to be set before GetRoadEndRotation, which saves and restores
        // nextRoad's position while it turns it.
        nextRoad.transform.position = GetRoadEndPosition();
        nextRoad.transform.Rotate(0f, 180f, 0f);
        setChildrenRenderer(nextRoad, nextRoadModule + 1, true);
        GetRoadEndRotation();
        secondAmbient = array[nextRoadModule] as GameObject;
        secondAmbient = Instantiate(secondAmbient) as GameObject;
        setChildrenRendererFlat(secondAmbient, true);
        secondAmbient.transform.position = nextRoad.transform.position;
        secondAmbient.transform.rotation = nextRoad.transform.rotation;
        pathSegmentIndex = 0;
        pathProgress = 0f;
        nextPathSegmentIndex = 0;
        nextPathProgress = 0f;
    }

    /// <summary>
    /// Each call creates a new GameObject with a looping source and keeps that source in
    /// engineSource.
    /// </summary>
    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        var gameObject = new GameObject("One shot audio");
        gameObject.transform.position = position;
        engineSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        engineSource.clip = clip;
        engineSource.volume = volume;
        engineSource.loop = true;
        engineSource.Play();
        return engineSource;
    }

    /// <summary>
    /// Creates a looping music source and keeps it in musicSource, which Update mutes while paused
    /// and switches from the pause screen.
    /// </summary>
    public virtual AudioSource PlayMusic(AudioClip clip, Vector3 position, float volume)
    {
        var gameObject = new GameObject("Music");
        gameObject.transform.position = position;
        musicSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        musicSource.clip = clip;
        musicSource.volume = volume;
        musicSource.loop = true;
        musicSource.Play();
        return musicSource;
    }

    /// <summary>
    /// Like PlayAudioClip but without looping; the source is kept in accelerationSource.
    /// </summary>
    public virtual AudioSource PlayAudioClip2(AudioClip clip, Vector3 position, float volume)
    {
        var gameObject = new GameObject("One shot audio2");
        gameObject.transform.position = position;
        accelerationSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        accelerationSource.clip = clip;
        accelerationSource.volume = volume;
        accelerationSource.Play();
        return accelerationSource;
    }

    public virtual void Start()
    {
        var num = 60f;
        Debug.Log(RuntimeServices.op_Addition("Init fb with app id", FACEBOOK_ID));
        facebookPlugin = new FacebookPlugin();
        facebookPlugin.Init(FACEBOOK_ID);
        isLoggedIn = facebookPlugin.isLoggedIn();
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("FB is logged in [", isLoggedIn), "]"));
        // Saves the star badge's resting pose, then moves it up and enlarges it so Update can ease
        // it back once a record is beaten.
        starsPos = stars.localPosition;
        starsScale = stars.localScale;
        var y = stars.localPosition.y + 20f;
        var local = stars.localPosition;
        local.y = y;
        stars.localPosition = local;
        stars.localScale += new Vector3(3f, 3f, 3f);
        stars.renderer.enabled = false;
        useGUILayout = false;
        cheat = 0;
        tutorialProgress = 0;
        facebookShared = 0;
        // Both engine sources must exist before Update, which mutes and restarts them. The
        // acceleration source is stopped at once and only plays while turbo is negative.
        PlayAudioClip(engineSound, transform.position, 1f);
        PlayAudioClip2(accelerationSound, transform.position, 1f);
        accelerationSource.Stop();
        flash.renderer.material.SetFloat("_Shading", 0f);
        flash.renderer.enabled = false;
        // Music values from 0 to 4 select a track; any other value creates no music source.
        if (soundEnabled != 0)
            if (MusicMenuScript.music == 0)
                PlayMusic(gameMusic, transform.position, 1f);
            else if (MusicMenuScript.music == 1)
                PlayMusic(gameMusic1, transform.position, 1f);
            else if (MusicMenuScript.music == 2)
                PlayMusic(gameMusic2, transform.position, 1f);
            else if (MusicMenuScript.music == 3)
                PlayMusic(gameMusic3, transform.position, 1f);
            else if (MusicMenuScript.music == 4)
                PlayMusic(gameMusic4, transform.position, 1f);
        resetVariables();
        var text = asset.text;
        // Splits the asset on commas. Field 2 holds the layout count. Layout i starts at field i *
        // 127 + 3 with its difficulty, the next field is skipped, and then come 125 cells. For i =
        // 1 the difficulty is field 130 and the cells are fields 132 to 256.
        string[] array = text.Split(","[0]);
        var num3 = int.Parse(array[2]);
        objectsMatrices =
            (Array[])
                new Array(num3)
                    .ToBuiltin(typeof(Array));
        // Fixed room for 128 layouts, so the count in the asset must not exceed that.
        objectsMatricesDifficulty = new int[128];
        int i;
        int num4;
        for (i = 0; i < num3; i++)
        {
            objectsMatrices[i] = new Array();
            var num5 = ((i * 127) + 3);
            var num6 = int.Parse(array[num5]);
            objectsMatricesDifficulty[i] = num6;
            num4 = 0;
            while (num4 < 125)
            {
                var value = array[num5 + 2 + num4];
                objectsMatrices[i].Push(value);
                num4++;
            }
        }

        setChildrenRendererFlat(transitionModule.gameObject, false);
        // Ten slots are allocated, but only the four theme lists at indices 0 to 3 are created and
        // filled.
        levels =
            (Array[])
                new Array(10)
                    .ToBuiltin(typeof(Array));
        levelsObjects =
            (Array[])
                new Array(10)
                    .ToBuiltin(typeof(Array));
        levels[0] = new Array();
        levels[1] = new Array();
        levels[2] = new Array();
        levels[3] = new Array();
        levelsObjects[0] = new Array();
        levelsObjects[1] = new Array();
        levelsObjects[2] = new Array();
        levelsObjects[3] = new Array();
        obstacleObjectPosition = obstacleObject.position;
        cameraPositionBackup = mainCamera.transform.localPosition;
        // Every step in this script is a fixed amount per frame, so this frame rate sets the real
        // speed of the whole game.
        Application.targetFrameRate = (int)num;
        // The order matters: names first, then lookup and measurement, then the first two modules,
        // which read moduleObjects and levelsObjects.
        setModulesAssets();
        prepareModulesAssets();
        generateFirstModules();
        carOrientationVector = new Vector3(0, 0, -1);
        // Hides the pickup templates; the spawning code shows each instantiated copy itself.
        setChildrenRendererFlat(energyObject.gameObject, false);
        setChildrenRendererFlat(obstacleObject.gameObject, false);
        setChildrenRendererFlat(boostObject.gameObject, false);
        setChildrenRendererFlat(fullEnergyObject.gameObject, false);
        setChildrenRendererFlat(explosionObject.gameObject, false);
    }

    /// <summary>
    /// Advances the car along the path and handles steering, distance, record detection, level
    /// changes, module swaps and cleanup. Update calls it last, after the car has been placed for
    /// this frame.
    /// </summary>
    public virtual void updateCarMath()
    {
        // Replaces a near-zero orientation with a default, because normalising a near-zero vector
        // gives no usable direction.
        if (Vector3.Distance(carOrientationVector, new Vector3(0, 0, 0)) < 0.5f)
            carOrientationVector = new Vector3(0, 0, -1);
        // Pulls the orientation 10% toward the road's along direction, then expresses it in the
        // road frame (x on -tangent, y on binormal, z on normal) so steering can be applied as a
        // turn about local y.
        carOrientationVector = Vector3.Normalize(Vector3.Lerp(carOrientationVector, normal, 0.1f));
        var quaternion = default(Quaternion);
        var vector2 = default(Vector3);
        vector2.x = Vector3.Dot(carOrientationVector, -tangent);
        vector2.y = Vector3.Dot(carOrientationVector, binormal);
        vector2.z = Vector3.Dot(carOrientationVector, normal);
        carOrientationVector = vector2;
        float num;
        // Share of the heading that points along the road. It is 1 when straight and drops when
        // steered, so turning slows progress along the path.
        num = Vector3.Dot(new Vector3(0f, 0f, 1f), Vector3.Normalize(carOrientationVector));
        carOrientationTangentVector = Vector3.Normalize(Vector3.Cross(carOrientationVector, new Vector3(0f, 0.9999f, 0f)));
        // Flattens the local heading and blends it halfway back to straight, so the heading does
        // not build up over frames.
        carOrientationVector.y = 0f;
        carOrientationVector = Vector3.Lerp(carOrientationVector, new Vector3(0f, 0f, 1f), 0.5f);
        smoothSteeringInput = Mathf.Lerp(smoothSteeringInput, steeringInput, 0.333f);
        // Applies last frame's clamped steeringInput as yaw; 0.3 with steerDegrees 40 turns the
        // car by 12 degrees.
        quaternion = Quaternion.AngleAxis(steeringInput * steerDegrees, new Vector3(0, 1, 0));
        carOrientationVector = quaternion * carOrientationVector;
        carOrientationTangentVector = Vector3.Normalize(Vector3.Cross(carOrientationVector, new Vector3(0f, 0.9999f, 0f)));
        // Sideways share of the heading; it moves pathXOffset further down.
        var num2 = Vector3.Dot(new Vector3(0f, 0f, 1f), Vector3.Normalize(carOrientationTangentVector));
        // Converts the local heading back to world space using the same frame axes.
        vector2 = -tangent * carOrientationVector.x;
        vector2 += binormal * carOrientationVector.y;
        vector2 += normal * carOrientationVector.z;
        carOrientationVector = vector2;
        carOrientationVector = Vector3.Normalize(carOrientationVector);
        var obj = meshes[roadModule] as MeshFilter;
        gameOverRallenty = (1f - Mathf.Max(progress * -10f, 0f));
        // Advances in segments per frame. With globalSpeed 3, turbo 0, pathRatio 6, num 1 and full
        // energy, that is 0.5 segments per frame.
        pathProgress += (globalSpeed + (turbo * turboglobalSpeed)) * (1f / pathRatio[roadModule]) * num * gameOverRallenty;
        // Fires only on the frame where meters is still below highScore but this frame's step
        // reaches it, so the record sound plays once per run.
        if (!((meters >= highScore)) && !(meters + (((globalSpeed + (turbo * turboglobalSpeed)) * num) * 0.3f * gameOverRallenty) < highScore))
        {
            AudioSource.PlayClipAtPoint(newRecordSound, transform.position);
            highScoreTime = 1f;
        }

        if (!((highScoreTime <= 0)))
        {
            if (gameOver == 0)
                highScoreTime -= 0.00625f;
            highScoreObj.renderer.enabled = true;
            if (gameOver == 0)
            {
                float x;
                Vector3 localScale;
                float y;
                Vector3 local;
                float z;
                Vector3 local2;
                float x2;
                Vector3 local3;
                float y2;
                Vector3 local4;
                float z2;
                Vector3 local5;
                // For most of its life the badge wobbles by a small sine of highScoreTime. In its
                // last 0.125, 20 frames, it shrinks by 10% per frame.
                if (!((highScoreTime >= 0.125f)))
                {
                    x = highScoreObj.localScale.x * 0.9f;
                    localScale = highScoreObj.localScale;
                    localScale.x = x;
                    highScoreObj.localScale = localScale;
                    y = highScoreObj.localScale.y * 0.9f;
                    local = highScoreObj.localScale;
                    local.y = y;
                    highScoreObj.localScale = local;
                    z = highScoreObj.localScale.z * 0.9f;
                    local2 = highScoreObj.localScale;
                    local2.z = z;
                    highScoreObj.localScale = local2;
                }
                else
                {
                    x2 = highScoreObj.localScale.x + (Mathf.Sin(highScoreTime * 32f) * 0.002f);
                    local3 = highScoreObj.localScale;
                    local3.x = x2;
                    highScoreObj.localScale = local3;
                    y2 = highScoreObj.localScale.y + (Mathf.Sin(highScoreTime * 32f) * 0.002f);
                    local4 = highScoreObj.localScale;
                    local4.y = y2;
                    highScoreObj.localScale = local4;
                    z2 = highScoreObj.localScale.z + (Mathf.Sin(highScoreTime * 32f) * 0.002f);
                    local5 = highScoreObj.localScale;
                    local5.z = z2;
                    highScoreObj.localScale = local5;
                }
            }
        }
        else
            highScoreObj.renderer.enabled = false;
        // Adds 0.3 of the frame's path speed. At speed 3 with full energy and straight driving
        // that is 0.9 per frame, 54 per second at 60 fps.
        if (tutorial == 0)
            meters += ((globalSpeed + (turbo * turboglobalSpeed)) * num) * 0.3f * gameOverRallenty;
        levelProgress += ((globalSpeed + (turbo * turboglobalSpeed)) * num) * 0.3f;
        // A level ends once levelProgress passes levelLength, but not while module 6 is current or
        // next, not on the last theme (3) and not in the tutorial. At 0.9 per frame, 2000 takes
        // about 2222 frames.
        if (!((levelProgress <= levelLength))
                && ((((nextRoadModule != 6) && (roadModule != 6)) && (currentLevel != 3)) && (tutorial == 0)))
        {
            levelProgress = 0f;
            currentLevel++;
            forceTransitionModule = 1;
            if (currentLevel == 4)
                currentLevel = 3;
            currentDifficulty++;
            if (currentDifficulty == 5)
                currentDifficulty = 4;
        }

        // Swaps modules once progress passes half - 1.5 and subtracts the old road's half - 1.
        // With 50 vertices per edge, 48.6 becomes -0.4, a point that smoothPointOnTrack then reads
        // from the new previousRoad.
        if (!((pathProgress <= (obj.mesh.vertices.Length / 2) - 1 - 0.5f)))
        {
            pathProgress -= (obj.mesh.vertices.Length / 2) - 1;
            pathProgress += 0f;
            spawnNextModuleNoInstance();
            var obj2 = meshes[roadModule];
            if (!(obj2 is MeshFilter))
                obj2 = RuntimeServices.Coerce(obj2, typeof(MeshFilter));
            obj = (MeshFilter)obj2;
            forceTransitionModule = 0;
        }

        // Runs only on the frame when pathProgress first rises past 4. The first crossings destroy
        // the two starting copies, one per crossing. After that each crossing hides the previous
        // module's children and its scenery, unless previousRoad is the same module.
        if ((previousRoad != null) && (!((pathProgress <= 4f)) && !((lastPathProgress > 4f))))
            if (!RuntimeServices.EqualityOperator(firstOne, null))
            {
                var obj3 = firstOne;
                if (!(obj3 is Object))
                    obj3 = RuntimeServices.Coerce(obj3, typeof(Object));
                Destroy((Object)obj3);
                Destroy(firstAmbient);
                firstOne = null;
            }
            else if (!RuntimeServices.EqualityOperator(secondOne, null))
            {
                var obj4 = secondOne;
                if (!(obj4 is Object))
                    obj4 = RuntimeServices.Coerce(obj4, typeof(Object));
                Destroy((Object)obj4);
                Destroy(secondAmbient);
                secondOne = null;
            }
            else if (previousRoadModule != roadModule)
            {
                setChildrenRenderer(previousRoad, previousRoadModule + 1, false);
                if (previousLevel != null)
                    setChildrenRendererFlat(previousLevel, false);
            }

        // Smooths the accelerometer by 30% per frame; the y axis is used for steering.
        curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, 0.3f);
        globalSpeed = speed;
        smoothRoadDotProduct = Mathf.Lerp(smoothRoadDotProduct, -roadDotProduct, 0.05f);
        // Steering input is read only after the intro. Squaring gameOverRallenty fades the input
        // out as energy runs below 0.
        if (!((initialOffset >= 0.6f)))
            inputPathOffset += ((((Input.GetAxis("Horizontal") * 0.1f) + (curAc.y * 0.3f)) * sensibility) * (gameOverRallenty * gameOverRallenty));
        inputPathOffset = Mathf.Clamp(inputPathOffset, -pathXLimit, pathXLimit);
        // Steers toward the target in proportion to the gap. With pathXOffset 0, inputPathOffset
        // 0.4 and steerAdjust 0.75, steeringInput is 0.3.
        steeringInput = (pathXOffset - inputPathOffset) * -steerAdjust;
        // Moves sideways by the heading's sideways share. With globalSpeed 3 the factor is about
        // 0.74 per unit of num2, also faded by the squared slowdown.
        pathXOffset += ((((0.04901961f * globalSpeed) * num2) * 5f) * (gameOverRallenty * gameOverRallenty));
        carOrientation += steeringInput;
        if (!((pathXOffset >= -pathXLimit)))
            pathXOffset = -pathXLimit;
        if (!((pathXOffset <= pathXLimit)))
            pathXOffset = pathXLimit;
        var num3 = 1f;
        // The clamp caps the value that the next frame's rotation uses, so yaw stays within
        // steerDegrees.
        steeringInput = Mathf.Clamp(steeringInput, -num3, num3);
        // driftBuffer follows a tenth of roadDotProduct with 33% smoothing, is published as
        // pathCurvature, then gets a small steering term and is clamped to plus or minus 1. drift
        // and drifting are smoothed from it, with drifting held within plus or minus 15.
        driftBuffer = Mathf.Lerp(driftBuffer, roadDotProduct * 0.1f, 0.333f);
        pathCurvature = driftBuffer;
        driftBuffer += smoothSteeringInput * -0.001f;
        driftBuffer = Mathf.Clamp(driftBuffer, -1f, 1f);
        drift = Mathf.Lerp(drift, driftBuffer * -100f, 0.1f);
        driftIncrement += drift + (steeringInput * 0.1f);
        driftIncrement = Mathf.Lerp(driftIncrement, -driftIncrement, 0.1f);
        drifting += (driftIncrement - lastDriftIncrement) * 0.1f;
        drifting = Mathf.Lerp(drifting, 0, 0.02f);
        lastDriftIncrement = driftIncrement;
        drifting = Mathf.Clamp(drifting, -15f, 15f);
    }

    /// <summary>
    /// Moves the three-module window forward by one. It chooses the new next module, places and
    /// skins it at road's end, assigns the matching scenery, and rotates the spawned-object
    /// buffers.
    /// </summary>
    public virtual void spawnNextModuleNoInstance()
    {
        int num = 3;
        // Rejects the two modules that become previousRoad and road after the shift, because the
        // template object itself is moved. Modules 1 and 8 are also rejected. forceRand and the
        // transition module bypass this check.
        while (true)
        {
            num = Random.Range(0, modules.Count);
            if (((num != roadModule) && (num != nextRoadModule)) && ((num != 1) && (num != 8)))
                break;
        }
        if (forceRand != 0)
            num = forceRand - 1;
        // noSpawn drops by one each swap. A transition sets it to 2, the next swap brings it to 1
        // and plays the transition sound, and the swap after that brings it to 0 so spawning
        // resumes.
        noSpawn--;
        if (noSpawn == 1)
            AudioSource.PlayClipAtPoint(transitionSound, transform.position);
        if (forceTransitionModule != 0)
        {
            num = 6;
            noSpawn = 2;
        }

        // Shifts the window: road becomes previousRoad, nextRoad becomes road, and the chosen
        // module becomes nextRoad, each with its scenery.
        previousRoad = road;
        previousRoadModule = roadModule;
        previousLevel = level;
        road = nextRoad;
        roadModule = nextRoadModule;
        nextRoadModule = num;
        var obj = moduleObjects[nextRoadModule];
        if (!(obj is GameObject))
            obj = RuntimeServices.Coerce(obj, typeof(GameObject));
        var gameObj = (GameObject)obj;
        // Uses the module template itself instead of a copy and moves it to road's end.
        nextRoad = gameObj;
        nextRoad.transform.position = GetRoadEndPosition();
        GetRoadEndRotation();
        setChildrenRenderer(nextRoad, nextRoadModule + 1, true);
        // Theme 0 to 3 skins asphalt, guard rails and skybox. The transition uses material set 4
        // and keeps the current skybox.
        var num2 = currentLevel;
        if (forceTransitionModule != 0)
            setRoadMaterial(nextRoad, nextRoadModule + 1, 4);
        else
        {
            setRoadMaterial(nextRoad, nextRoadModule + 1, num2);
            if (currentLevel == 0)
                skySphere.renderer.material = skyboxMaterial0;
            else if (currentLevel == 1)
                skySphere.renderer.material = skyboxMaterial1;
            else if (currentLevel == 2)
                skySphere.renderer.material = skyboxMaterial2;
            else if (currentLevel == 3)
                skySphere.renderer.material = skyboxMaterial3;
        }
        // Transition scenery comes from transitionModule. Otherwise it is the current theme's
        // object for this module, aligned with nextRoad and shown.
        var array = levelsObjects[num2];
        GameObject gameObject = null;
        if (forceTransitionModule != 0)
            gameObject = transitionModule.gameObject;
        else
            gameObject = array[nextRoadModule] as GameObject;
        gameObject.transform.position = nextRoad.transform.position;
        gameObject.transform.rotation = nextRoad.transform.rotation;
        setChildrenRendererFlat(gameObject, true);
        level = nextLevel;
        nextLevel = gameObject;
        Transform obstacle;
        // Flattens the new road and scenery in y. Update raises the scale by 0.1 per frame back to
        // 1, a ten-frame rise-in.
        var vector = nextRoad.transform.localScale;
        vector.y = 0f;
        nextRoad.transform.localScale = vector;
        var vector2 = nextLevel.transform.localScale;
        vector2.y = 0f;
        nextLevel.transform.localScale = vector2;
        // Destroys objects from two swaps ago and moves the current ones into lastObstaclesBuffer.
        var num4 = 0;
        while (num4 < lastObstaclesBuffer.Count)
        {
            var obj2 = lastObstaclesBuffer[num4];
            if (!(obj2 is Transform))
                obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
            obstacle = (Transform)obj2;
            Destroy(obstacle.gameObject);
            num4++;
        }

        lastObstaclesBuffer.Clear();
        Transform item;
        num4 = 0;
        while (num4 < obstaclesBuffer.Count)
        {
            var obj3 = obstaclesBuffer[num4];
            if (!(obj3 is Transform))
                obj3 = RuntimeServices.Coerce(obj3, typeof(Transform));
            item = (Transform)obj3;
            lastObstaclesBuffer.Push(item);
            num4++;
        }

        obstaclesBuffer.Clear();
    }

    /// <summary>
    /// Samples the three-module window as one continuous path. Values at or past road's half - 1
    /// continue on nextRoad, and negative values continue from the end of previousRoad when there
    /// is one. With 50 vertices per edge, 50.5 reads nextRoad at 1.5 and -0.4 reads previousRoad at
    /// 48.6.
    /// </summary>
    public virtual Vector3 smoothPointOnTrack(object m, object value, object offset)
    {
        var num = RuntimeServices.UnboxSingle(value);
        var num2 = RuntimeServices.UnboxSingle(offset);
        var gameObject = road;
        var obj = meshes[roadModule];
        if (!(obj is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter = (MeshFilter)obj;
        if (!((num < (meshFilter.mesh.vertices.Length / 2) - 1)))
        {
            num -= (meshFilter.mesh.vertices.Length / 2) - 1;
            gameObject = nextRoad;
            var obj2 = meshes[nextRoadModule];
            if (!(obj2 is MeshFilter))
                obj2 = RuntimeServices.Coerce(obj2, typeof(MeshFilter));
            meshFilter = (MeshFilter)obj2;
        }

        if (!((num >= 0)) && (previousRoad != null))
        {
            gameObject = previousRoad;
            var obj3 = meshes[previousRoadModule];
            if (!(obj3 is MeshFilter))
                obj3 = RuntimeServices.Coerce(obj3, typeof(MeshFilter));
            meshFilter = (MeshFilter)obj3;
            num += (meshFilter.mesh.vertices.Length / 2) - 1;
        }

        return obtainPositionOnPath(gameObject, meshFilter, num, num2);
    }

    /// <summary>
    /// Samples nextRoad with its own path mesh from meshes; value is read as progress along
    /// nextRoad.
    /// </summary>
    public virtual Vector3 smoothPointForObstacle(object m, object value, object offset)
    {
        var obj = m;
        if (!(m is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter = (MeshFilter)obj;
        var num = RuntimeServices.UnboxSingle(value);
        var num2 = RuntimeServices.UnboxSingle(offset);
        return obtainPositionOnPath(nextRoad, meshes[nextRoadModule], num, num2);
    }

    /// <summary>
    /// Like smoothPointOnTrack, except a value moved onto nextRoad is not checked again for being
    /// negative.
    /// </summary>
    public virtual Vector3 smoothPointForCamera(object m, object value, object offset)
    {
        var num = RuntimeServices.UnboxSingle(value);
        var num2 = RuntimeServices.UnboxSingle(offset);
        var gameObject = road;
        var obj = meshes[roadModule];
        if (!(obj is MeshFilter))
            obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
        var meshFilter = (MeshFilter)obj;
        if (!((num < meshFilter.mesh.vertices.Length / 2 - 1)))
        {
            num -= meshFilter.mesh.vertices.Length / 2 - 1;
            gameObject = nextRoad;
            var obj2 = meshes[nextRoadModule];
            if (!(obj2 is MeshFilter))
                obj2 = RuntimeServices.Coerce(obj2, typeof(MeshFilter));
            meshFilter = (MeshFilter)obj2;
        }
        else if (!((num >= 0)))
        {
            if (previousRoad != null)
            {
                gameObject = previousRoad;
                var obj3 = meshes[previousRoadModule];
                if (!(obj3 is MeshFilter))
                    obj3 = RuntimeServices.Coerce(obj3, typeof(MeshFilter));
                meshFilter = (MeshFilter)obj3;
                // As in smoothPointOnTrack, negative progress is read back from the end of the
                // previous road (half-1 plus num). Before any previous road exists it is clamped
                // to 0.
                num = (meshFilter.mesh.vertices.Length / 2) - 1 + num;
            }
            else
                num = 0f;
        }

        return obtainPositionOnPath(gameObject, meshFilter, num, num2);
    }

    /// <summary>
    /// Places which at the car's spot one segment behind pathProgress on the road centre, aims it
    /// at what and lifts it by 2. It also writes the shared binormal.
    /// </summary>
    public virtual void setCamera(object which, object what)
    {
        var obj = what;
        if (!(what is Transform))
            obj = RuntimeServices.Coerce(obj, typeof(Transform));
        var transform = (Transform)obj;
        var obj2 = meshes[roadModule];
        if (!(obj2 is MeshFilter))
            obj2 = RuntimeServices.Coerce(obj2, typeof(MeshFilter));
        var obj3 = which;
        if (!(which is Transform))
            obj3 = RuntimeServices.Coerce(obj3, typeof(Transform));
        var transform2 = (Transform)obj3;
        // Points 0.2 and 0.4 segments behind and ahead are averaged into a back point and a front
        // point, which give the along direction. The two edge points give the across direction,
        // and their cross product gives up.
        var num = pathProgress - 1f;
        var num2 = 0.5f;
        var num3 = 0.2f;
        var num4 = 1f - num2;
        var vector2 = Vector3.Lerp(smoothPointForCamera(obj2, num + 0.5f - num3, num4), smoothPointForCamera(obj2, num + 0.5f - (num3 * 2f), num4), 0.5f);
        var vector3 = Vector3.Lerp(smoothPointForCamera(obj2, num + 0.5f + num3, num4), smoothPointForCamera(obj2, num + 0.5f + (num3 * 2f), num4), 0.5f);
        var vector4 = smoothPointForCamera(obj2, num + 0.5f, 0f);
        var vector5 = smoothPointForCamera(obj2, num + 0.5f, 1f);
        var vector6 = Vector3.Normalize(vector5 - vector4);
        var vector7 = Vector3.Normalize(vector3 - vector2);
        binormal = Vector3.Normalize(Vector3.Cross(vector6, vector7));
        var vector8 = smoothPointForCamera(obj2, num + 0.5f, num4);
        transform2.position = Vector3.Lerp(vector2, vector3, 0.5f);
        transform2.position = Vector3.Lerp(transform2.position, vector8, 0.2f);
        transform2.LookAt(transform);
        transform2.Translate(0.0f, 2f, 0.0f);
    }

    /// <summary>
    /// Places an object on nextRoad at progress p and across fraction 1 - o, using the same
    /// sampling as setCamera, and lifts it by off.
    /// </summary>
    public virtual void spawnObstacleNew(object which, object p, object o, object off)
    {
        var obj = meshes[nextRoadModule] as MeshFilter;
        var transform = which as Transform;
        var num = RuntimeServices.UnboxSingle(p);
        var num2 = RuntimeServices.UnboxSingle(o);
        var num3 = 0.2f;
        var num4 = 1f - num2;
        var vector2 = Vector3.Lerp(smoothPointForObstacle(obj, num + 0.5f - num3, num4), smoothPointForObstacle(obj, num + 0.5f - (num3 * 2f), num4), 0.5f);
        var vector3 = Vector3.Lerp(smoothPointForObstacle(obj, num + 0.5f + num3, num4), smoothPointForObstacle(obj, num + 0.5f + (num3 * 2f), num4), 0.5f);
        var vector4 = smoothPointForObstacle(obj, num + 0.5f, 0f);
        var vector5 = smoothPointForObstacle(obj, num + 0.5f, 1f);
        var vector6 = Vector3.Normalize(vector5 - vector4);
        var vector7 = Vector3.Normalize(vector3 - vector2);
        var vector8 = Vector3.Normalize(Vector3.Cross(vector6, vector7));
        var vector9 = smoothPointForObstacle(obj, num + 0.5f, num4);
        transform.position = Vector3.Lerp(vector2, vector3, 0.5f);
        transform.position = Vector3.Lerp(transform.position, vector9, 0.2f);
        // Faces backward along the road with the sampled up vector, then lifts along the object's
        // own up by off.
        transform.LookAt(transform.position - vector7, vector8);
        transform.Translate(0.0f, RuntimeServices.UnboxSingle(off), 0.0f);
    }

    /// <summary>
    /// Same placement, but p is measured from the current road. Values past its end fall onto
    /// nextRoad through smoothPointOnTrack.
    /// </summary>
    public virtual void spawnObstacleDynamic(object which, object p, object o, object off)
    {
        var obj = meshes[roadModule] as MeshFilter;
        var transform = which as Transform;
        var num = RuntimeServices.UnboxSingle(p);
        var num2 = RuntimeServices.UnboxSingle(o);
        if (num > obj.mesh.vertices.Length / 2)
            obj = meshes[nextRoadModule] as MeshFilter;
        var num3 = 0.2f;
        var num4 = 1f - num2;
        var vector2 = Vector3.Lerp(smoothPointOnTrack(obj, num + 0.5f - num3, num4), smoothPointOnTrack(obj, num + 0.5f - (num3 * 2f), num4), 0.5f);
        var vector3 = Vector3.Lerp(smoothPointOnTrack(obj, num + 0.5f + num3, num4), smoothPointOnTrack(obj, num + 0.5f + (num3 * 2f), num4), 0.5f);
        var vector4 = smoothPointOnTrack(obj, num + 0.5f, 0f);
        var vector5 = smoothPointOnTrack(obj, num + 0.5f, 1f);
        var vector6 = Vector3.Normalize(vector5 - vector4);
        var vector7 = Vector3.Normalize(vector3 - vector2);
        var vector8 = Vector3.Normalize(Vector3.Cross(vector6, vector7));
        var vector9 = smoothPointOnTrack(obj, num + 0.5f, num4);
        transform.position = Vector3.Lerp(vector2, vector3, 0.5f);
        transform.position = Vector3.Lerp(transform.position, vector9, 0.2f);
        transform.LookAt(transform.position - vector7, vector8);
        transform.Translate(0.0f, RuntimeServices.UnboxSingle(off), 0.0f);
    }

    /// <summary>
    /// Picks a random segment on nextRoad and a random across fraction from 0.1 to 0.9. The object
    /// is turned with the car's own frame instead of the sampled one and lifted by 2.
    /// </summary>
    public virtual void spawnObstacle(object which)
    {
        var obj = meshes[nextRoadModule] as MeshFilter;
        var transform = which as Transform;
        var num = Random.Range(0, (obj.mesh.vertices.Length / 2) - 1);
        var num2 = ((Random.Range(0f, 5f) * 0.2f) * 0.8f) + 0.1f;
        var num3 = 0.2f;
        var num4 = 1f - num2;
        var vector2 = Vector3.Lerp(smoothPointForObstacle(obj, num + 0.5f - num3, num4), smoothPointForObstacle(obj, num + 0.5f - (num3 * 2f), num4), 0.5f);
        var vector3 = Vector3.Lerp(smoothPointForObstacle(obj, num + 0.5f + num3, num4), smoothPointForObstacle(obj, num + 0.5f + (num3 * 2f), num4), 0.5f);
        var vector4 = smoothPointForObstacle(obj, num + 0.5f, 0f);
        var vector5 = smoothPointForObstacle(obj, num + 0.5f, 1f);
        var vector6 = Vector3.Normalize(vector5 - vector4);
        var vector7 = Vector3.Normalize(vector3 - vector2);
        var vector8 = Vector3.Normalize(Vector3.Cross(vector6, vector7));
        var vector9 = smoothPointForObstacle(obj, num + 0.5f, num4);
        transform.position = Vector3.Lerp(vector2, vector3, 0.5f);
        transform.position = Vector3.Lerp(transform.position, vector9, 0.2f);
        transform.LookAt(transform.position - normal, binormal);
        transform.Translate(0.0f, 2f, 0.0f);
    }

    /// <summary>
    /// Spawns one energy pickup at the road centre (0.5), 5.5 up, at the given line.
    /// </summary>
    public virtual void newSpawningTutorial(object index, object line)
    {
        Transform transform = null;
        var num = 0f;
        var num2 = RuntimeServices.UnboxSingle(line);
        transform = Instantiate(energyObject) as Transform;
        num = 5.5f;
        setChildrenRendererFlat(transform.gameObject, true);
        spawnObstacleDynamic(transform, num2, 0.5f, num);
        obstaclesBuffer.Push(transform);
    }

    /// <summary>
    /// Reads row index of the current layout, cells index * 5 to index * 5 + 4; row 3 uses cells 15
    /// to 19. Cell code 0 spawns an obstacle, 1 energy, 2 boost, 3 full energy and 4 explosion,
    /// each with its own height. Lane i is given 0.9 - 0.2 * i, which spawnObstacleDynamic turns
    /// into across fractions 0.1 to 0.9.
    /// </summary>
    public virtual void newSpawningFromMap(object index, object line)
    {
        Transform transform = null;
        var num = 0f;
        var num2 = RuntimeServices.UnboxInt32(index);
        var num3 = RuntimeServices.UnboxSingle(line);
        var array = objectsMatrices[currentMatrix];
        int i;
        for (i = 0; i < 5; i++)
        {
            var obj = array[i + (num2 * 5)];
            if (!(obj is string))
                obj = RuntimeServices.Coerce(obj, typeof(string));
            var num4 = int.Parse((string)obj);
            if (num4 == 0)
            {
                transform = Instantiate(obstacleObject) as Transform;
                // Reading renderer.material gives this copy its own material instance, so the UV
                // vector set here affects only this object.
                transform.GetChild(0).renderer.material.SetVector("_UVScaleTranslate",
                        new Vector4(0.49f, 0.49f, 0.505f, 0.505f));
                num = -1f;
            }
            else if (num4 == 1)
            {
                transform = Instantiate(energyObject) as Transform;
                num = 5.5f;
            }
            else if (num4 == 2)
            {
                transform = Instantiate(boostObject) as Transform;
                transform.GetChild(0).renderer.material.SetVector("_UVScaleTranslate",
                        new Vector4(0.49f, 0.49f, 0.005f, 0.505f));
                num = -1f;
            }
            else if (num4 == 3)
            {
                transform = Instantiate(fullEnergyObject) as Transform;
                num = 7f;
            }
            else if (num4 == 4)
            {
                transform = Instantiate(explosionObject) as Transform;
                transform.GetChild(0).renderer.material.SetVector("_UVScaleTranslate",
                        new Vector4(0.49f, 0.49f, 0.505f, 0.005f));
                num = -1f;
            }

            // Cells holding -1 leave the lane empty.
            if (num4 != -1)
            {
                setChildrenRendererFlat(transform.gameObject, true);
                spawnObstacleDynamic(transform, num3, 0.9f - (i * 0.2f), num);
                obstaclesBuffer.Push(transform);
            }
        }
    }

    /// <summary>
    /// Sets a green flash on the glow lines, which Update fades back to the base colour.
    /// </summary>
    public virtual void TurboColor()
    {
        linesColor = new Vector4(0f, 4f, 0f, 1f);
    }

    /// <summary>
    /// Sets a bright white flash that Update fades back.
    /// </summary>
    public virtual void EnergyColor()
    {
        linesColor = new Vector4(2f, 2f, 2f, 2f);
    }

    /// <summary>
    /// Sets an orange flash that Update fades back.
    /// </summary>
    public virtual void ExplosionColor()
    {
        linesColor = new Vector4(2f, 0.6f, 0f, 1f);
    }

    /// <summary>
    /// Per-frame driver. It runs alerts, audio and menus first, and returns early while paused.
    /// Otherwise it animates effects, spawns rows, drains energy, checks for the end of the run,
    /// places the car on the road frame, and finally calls moveCamera and updateCarMath in that
    /// order.
    /// </summary>
    public virtual void Update()
    {
        // Below 0.2 energy the alert steps by 0.05 toward 0.5; at 0.2 and above it fades out.
        if (!((progress >= 0.2f)))
        {
            if (!((alertOpacity <= 0.5f)))
                alertOpacity -= 0.05f;
            if (!((alertOpacity >= 0.5f)))
                alertOpacity += 0.05f;
        }
        else if (!((alertOpacity <= 0)))
            alertOpacity -= 0.05f;
        // Ends the tutorial at 20 and asks the camera to fade out with action 2.
        if ((tutorial != 0) && (tutorialProgress >= 20))
        {
            tutorial = 0;
            CameraFadingScript.action = 2;
            Camera.mainCamera.SendMessage("fadeOut");
        }

        // Keeps progress at -0.1 after the run ends, which holds gameOverRallenty at 0 and the
        // camera in its end pose.
        if (gameOver != 0)
            progress = -0.1f;
        // Silences the music while paused without stopping it, so it resumes where it was.
        if ((musicSource != null) && musicSource.isPlaying)
            if (paused != 0)
                musicSource.volume = 0f;
            else
                musicSource.volume = 1f;
        if ((paused != 0) || (gameOver != 0))
        {
            accelerationSource.mute = true;
            engineSource.mute = true;
        }
        else
        {
            accelerationSource.mute = false;
            engineSource.mute = false;
        }

        // Plays the countdown clip once, on the first frame.
        if (startCounter < 1)
        {
            startCounter++;
            AudioSource.PlayClipAtPoint(threeTwoOne, transform.position);
        }

        if ((paused == 1) || (gameOver != 0))
            mainCamera.fieldOfView = 60f;
        // After game over a click is raycast against the menu buttons. restart_gameover fades with
        // action 2, share_score opens the share page with the integer score and sets
        // facebookShared, quit_gameover fades with action 1, and view_208 fades with action 3.
        if (gameOver != 0)
        {
            if (Input.GetMouseButtonDown(0) && Input.GetMouseButtonDown(0))
            {
                ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    if (hit.collider.name == "restart_gameover")
                    {
                        AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
                        CameraFadingScript.action = 2;
                        Camera.mainCamera.SendMessage("fadeOut");
                    }
                    if (hit.collider.name == "share_score")
                    {
                        AudioSource.PlayClipAtPoint(menuBack, transform.position);
                        Application.OpenURL(RuntimeServices.op_Addition(
                                        "http://share.example/game/sharefb.php?score=",
                                        UnityBuiltins.parseInt(meters)));
                        facebookShared = 1;
                    }
                    if (hit.collider.name == "quit_gameover")
                    {
                        AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
                        CameraFadingScript.action = 1;
                        Camera.mainCamera.SendMessage("fadeOut");
                    }
                    if (hit.collider.name == "view_208")
                    {
                        AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
                        CameraFadingScript.action = 3;
                        Camera.mainCamera.SendMessage("fadeOut");
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0) && !((initialOffset >= 0.6f)))
        {
            // A click after the intro pauses a running game. While paused, clicks go to the corner
            // hot spots and then to the pause menu.
            if (paused == 0)
            {
                paused = 1;
                AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
            }
            else
            {
                // Mouse coordinates start at the bottom left, so this is the top-right 50-pixel
                // corner. The return skips the rest of this frame.
                if (!((Input.mousePosition.x <= Screen.width - 50)))
                    if (!((Input.mousePosition.y <= Screen.height - 50)))
                    {
                        cheat++;
                        if (cheat == 8)
                            AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
                        return;
                    }
                // The bottom-left 128 by 32 area cycles the track through 0 to 4, wrapping to 0,
                // and restarts musicSource with it.
                if (!((Input.mousePosition.x >= 128)))
                    if (!((Input.mousePosition.y >= 32)))
                    {
                        MusicMenuScript.music++;
                        if (MusicMenuScript.music == 5)
                            MusicMenuScript.music = 0;
                        if (MusicMenuScript.music == 0)
                        {
                            musicSource.clip = gameMusic;
                            musicSource.Play();
                        }
                        else if (MusicMenuScript.music == 1)
                        {
                            musicSource.clip = gameMusic1;
                            musicSource.Play();
                        }
                        else if (MusicMenuScript.music == 2)
                        {
                            musicSource.clip = gameMusic2;
                            musicSource.Play();
                        }
                        else if (MusicMenuScript.music == 3)
                        {
                            musicSource.clip = gameMusic3;
                            musicSource.Play();
                        }
                        else if (MusicMenuScript.music == 4)
                        {
                            musicSource.clip = gameMusic4;
                            musicSource.Play();
                        }
                    }

                // Pause menu. "reestart" and "quit" only record a choice. "si" confirms it, fading
                // with action 2 for restart and action 1 otherwise. "no" clears the choice, and
                // "resume" closes the menu when nothing is pending or clears the choice when
                // something is.
                if (Input.GetMouseButtonDown(0))
                {
                    ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray.origin, ray.direction, out hit))
                    {
                        if (hit.collider.name == "si")
                        {
                            AudioSource.PlayClipAtPoint(menuConfirm, transform.position);
                            if (pauseMenuSelection == 1)
                            {
                                CameraFadingScript.action = 2;
                                Camera.mainCamera.SendMessage("fadeOut");
                            }
                            else
                            {
                                CameraFadingScript.action = 1;
                                Camera.mainCamera.SendMessage("fadeOut");
                            }

                            pauseMenuSelection = 0;
                        }

                        if (hit.collider.name == "no")
                        {
                            pauseMenuSelection = 0;
                            AudioSource.PlayClipAtPoint(menuBack, transform.position);
                        }

                        if (hit.collider.name == "resume")
                        {
                            AudioSource.PlayClipAtPoint(menuBack, transform.position);
                            if (pauseMenuSelection == 0)
                            {
                                paused = 0;
                                pauseObj.SendMessage("Close");
                            }
                            else
                                pauseMenuSelection = 0;
                        }

                        if (hit.collider.name == "reestart")
                        {
                            AudioSource.PlayClipAtPoint(menuUp, transform.position);
                            pauseMenuSelection = 1;
                        }

                        if (hit.collider.name == "quit")
                        {
                            AudioSource.PlayClipAtPoint(menuUp, transform.position);
                            pauseMenuSelection = 2;
                        }
                    }
                    else
                    {
                        // A click that hits nothing cancels any pending choice.
                        pauseMenuSelection = 0;
                        AudioSource.PlayClipAtPoint(menuBack, transform.position);
                    }
                }
            }
        }

        if (paused == 1)
            return;
        // Negative turbo switches from the engine loop to the acceleration clip. The engine loop
        // restarts only when neither source is playing.
        if (!((turbo >= 0)))
        {
            engineSource.Stop();
            if (!accelerationSource.isPlaying)
                accelerationSource.Play();
        }
        else if (!engineSource.isPlaying && !accelerationSource.isPlaying)
        {
            engineSource.clip = engineSound;
            if (!engineSource.isPlaying)
                engineSource.Play();
        }

        // On the transition scenery the flash fades in by 0.01 per frame up to 0.9. Elsewhere it
        // fades out by 0.1 per frame and is hidden at 0.
        if (transitionModule.gameObject == level)
        {
            flashTimer += 0.01f;
            if (!((flashTimer <= 0.9f)))
                flashTimer = 0.9f;
        }
        else
        {
            flashTimer -= 0.1f;
            if (!((flashTimer >= 0)))
            {
                flash.renderer.enabled = false;
                flashTimer = 0f;
            }
        }

        if (!((flashTimer <= 0)))
        {
            flash.renderer.enabled = true;
            flash.renderer.material.SetFloat("_Opacity", flashTimer);
        }

        // Fades any colour flash back to the base colour. Low energy overrides it with a red
        // pulse, and the cheat with yellow.
        linesColor = Vector4.Lerp(linesColor, new Vector4(0, 0.156f, 0.745f, 1), 0.025f);
        if (!((progress >= 0.333f)))
            linesColor = new Vector4(Mathf.Sin(firstTutorial * 0.2f) * 0.5f + 0.5f, 0, 0, 1);
        if (cheat >= 8)
            linesColor = new Vector4(1, 1, 0, 1);
        glowsModel.renderer.material.SetVector("_Color", linesColor);
        // While energy is between -0.1 and 0.2, the counter triggers the alert at frame 70 and
        // again after 140, then restarts, so the warning repeats about every 141 frames.
        if ((!((progress >= 0.2f)) && !((progress <= -0.1f))))
        {
            warningSoundsGap++;
            if (warningSoundsGap == 70)
            {
                alertOpacity = 1;
                AudioSource.PlayClipAtPoint(lowEnergySound, transform.position);
                AudioSource.PlayClipAtPoint(goSound, transform.position);
            }
            else if (warningSoundsGap > 140)
            {
                alertOpacity = 1;
                AudioSource.PlayClipAtPoint(lowEnergySound, transform.position);
                warningSoundsGap = 0;
            }
        }

        int num;
        Transform obstacle;
        float num2;
        MeshFilter meshFilter;
        float num3;
        float num4;
        Vector3 vector;
        Vector3 vector2;
        Vector3 vector3;
        Vector3 vector4;
        Vector3 vector5;
        Vector3 vector6;
        Vector3 vector7;
        Vector3 vector8;
        // Grows the newly placed road and scenery back to full height.
        if (!((nextRoad.transform.localScale.y >= 1f)))
        {
            var localScale8 = nextRoad.transform.localScale;
            localScale8.y += 0.1f;
            nextRoad.transform.localScale = localScale8;
            var localScale = nextLevel.transform.localScale;
            localScale.y += 0.1f;
            nextLevel.transform.localScale = localScale;
        }

        // Intro: initialOffset falls by 0.2 per frame. The start sign eases to a set rotation for
        // each band of initialOffset (above 35, 25 to 35, 15 to 25), grows slowly between 1 and
        // 15, then below 1 grows 10% and rises 1 per frame until its x scale passes 2, when it is
        // hidden.
        fadingWait++;
        if (fadingWait >= 0)
        {
            if (!((initialOffset <= 0)))
                initialOffset -= 0.2f;
            startAnim += 0.05f;
            if (!((startObj.localScale.x <= 2f)))
            {
                if (startObj.renderer.enabled)
                    startObj.renderer.enabled = false;
            }
            else if (!((initialOffset >= 1f)))
            {
                startObj.localScale = startObj.localScale * 1.1f;
                var position = startObj.position;
                position.y += 1f;
                startObj.position = position;
            }
            else if (!((initialOffset >= 15f)))
            {
                startObj.localScale = startObj.localScale * 1.003f;
                startObj.localRotation =
                    Quaternion.Lerp(startObj.localRotation, Quaternion.Euler(44.57f, 181.79f, 49.79f), 0.2f);
            }
            else if (!((initialOffset >= 25f)))
                startObj.localRotation =
                    Quaternion.Lerp(startObj.localRotation, Quaternion.Euler(45.43f, -35.19f, 2.57f), 0.15f);
            else if (!((initialOffset >= 35f)))
                startObj.localRotation =
                    Quaternion.Lerp(startObj.localRotation, Quaternion.Euler(30.41f, 40.37f, -47.42f), 0.15f);
            else
                startObj.localRotation =
                    Quaternion.Lerp(startObj.localRotation, Quaternion.Euler(-45.54f, -45.39f, -8.46f), 0.15f);
            // Adds a small sine wobble directly to the rotation's components.
            var rotation = startObj.localRotation;
            rotation.x += Mathf.Sin(startAnim) * 0.002f;
            startObj.localRotation = rotation;
            rotation = startObj.localRotation;
            rotation.y += Mathf.Sin(startAnim) * 0.002f;
            startObj.localRotation = rotation;
            rotation = startObj.localRotation;
            rotation.z += Mathf.Sin(startAnim) * 0.002f;
            startObj.localRotation = rotation;
        }

        // Accelerometer tip timeline: on frame 1 it moves back by 4, on frames 201 to 220 it moves
        // forward 0.2 per frame, from frame 220 it swings, after frame 450 it moves back, and
        // after 475 it is hidden.
        firstTutorial++;
        if (firstTutorial == 1)
            accelerometerTip.Translate(0, 0, -4.0f);
        num = 50;
        if ((firstTutorial > (150 + num)) && (firstTutorial <= (170 + num)))
            accelerometerTip.Translate(0, 0, 0.2f);
        if (firstTutorial >= (170 + num))
            accelerometerTip.Rotate(0.0f,
                    Mathf.Cos(((firstTutorial - (170 + num)) * 2f * 1f) * 0.04f) * 2f,
                    0.0f);
        if (!((firstTutorial <= (400f + num))))
            accelerometerTip.Translate(0, 0, -0.2f);
        if ((!((firstTutorial <= (425f + num))) && accelerometerTip.renderer.enabled))
            accelerometerTip.renderer.enabled = false;
        // Rows spawn 10 segments ahead of the car, only after the intro, before game over and
        // outside transitions. Frames 201 to 399 spawn the tutorial energy row instead of the
        // layout row.
        if ((((!((initialOffset >= 0.6f)) && (gameOver == 0)) && (noSpawn < 1))))
        {
            obstacleTime += spawningTime;
            if ((!((obstacleTime <= 1f))))
            {
                if (((firstTutorial > 200 &&
                      firstTutorial < 400)))
                    newSpawningTutorial(obstacleIncrement,
                            (pathProgress + spawningLine));
                else
                    newSpawningFromMap(obstacleIncrement,
                            (pathProgress + spawningLine));
                obstacleIncrement++;
                // After 25 rows a new layout is drawn at random until its difficulty equals
                // currentDifficulty. The data must hold at least one layout for each difficulty
                // reached.
                if ((obstacleIncrement >= 25))
                {
                    while (true)
                    {
                        currentMatrix = Random.Range(0, objectsMatrices.Length);
                        if ((objectsMatricesDifficulty[currentMatrix] == currentDifficulty))
                            break;
                    }

                    obstacleIncrement = (obstacleIncrement - 25);
                }

                obstacleTime--;
            }
        }

        num = (0);
        // The ring grows by 2 per frame and fades as 1 - explosion / 400. Objects tagged "Respawn"
        // get the Explode message while their distance lies strictly between 2 * explosion - 20
        // and 2 * explosion + 20. At explosion 100 that is the band from 180 to 220.
        if (!((explosion <= 0.1f)))
        {
            bum.renderer.enabled = true;
            bum.renderer.material.SetFloat("_Shading", (1f - (explosion / 400f)));
            explosion += 2f;
            bum.localScale = new Vector3(explosion, 1f, explosion);
            obstacle = null;
            num = 0;
            while (num < obstaclesBuffer.Count)
            {
                var obj = obstaclesBuffer[num];
                if (!(obj is Transform))
                    obj = RuntimeServices.Coerce(obj, typeof(Transform));
                obstacle = (Transform)obj;
                if (!(obstacle.tag == "Respawn"))
                {
                    num++;
                    continue;
                }

                if (
                        !((Vector3.Distance(obstacle.position, bum.position) <= ((explosion * 2f) - 20f)))
                        && !((Vector3.Distance(obstacle.position, bum.position) >= ((explosion * 2f) + 20f))))
                    obstacle.SendMessage("Explode");
                num++;
            }
            for (num = 0; num < lastObstaclesBuffer.Count; num++)
            {
                var obj2 = lastObstaclesBuffer[num];
                if (!(obj2 is Transform))
                    obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
                obstacle = (Transform)obj2;
                if (!(obstacle.tag == "Respawn"))
                    continue;

                if (
                        !((Vector3.Distance(obstacle.position, bum.position) <= ((explosion * 2) - 20f)))
                        && !((Vector3.Distance(obstacle.position, bum.position) >= ((explosion * 2) + 20f))))
                    obstacle.SendMessage("Explode");
            }
            if ((explosion > 400f))
                explosion = 0f;
        }
        else
        {
            bum.localScale = new Vector3(0, 1f, 0);
            bum.renderer.enabled = false;
            bum.renderer.material.SetFloat("_Shading", 1f);
        }

        // During turbo the saturation pulses as (0.4 sin + 0.4) squared, from 0 to 0.64, and the
        // flow and trail effects are shown. Without turbo an override above 0.99 holds the
        // saturation at 0.8; otherwise the effects are hidden.
        num2 = 0f;
        if (!((turbo <= 0.1f)) && (gameOver == 0))
        {
            saturationAnimation += 0.3f;
            num2 = Mathf.Sin(saturationAnimation) * 0.4f + 0.4f;
            num2 *= num2;
            flow.renderer.material.SetFloat("_Shading", Mathf.Clamp(invulnerability, 0, 1));
            flow.renderer.enabled = true;
            rightTrail.renderer.material.SetFloat("_Shading", Mathf.Clamp(turbo * 2f, 0, 1));
            leftTrail.renderer.material.SetFloat("_Shading", Mathf.Clamp(turbo * 2f, 0, 1));
            rightTrail.renderer.enabled = true;
            leftTrail.renderer.enabled = true;
        }
        else if (!((shadingOverride <= 0.99f)))
            num2 = 0.8f;
        else
        {
            flow.renderer.enabled = false;
            rightTrail.renderer.enabled = false;
            leftTrail.renderer.enabled = false;
        }

        // Changing sharedMaterial affects every renderer that shares that material.
        targetSaturationBuffer = Mathf.Lerp(targetSaturationBuffer, num2, 0.3f);
        carModel.renderer.sharedMaterial.SetFloat("_Saturation", targetSaturationBuffer);
        // glowAnimation runs from 0 to 6.28 in 0.1 steps, 63 frames, so the scaled offset runs
        // from about 0 to 1. It stops with the car as gameOverRallenty falls and moves faster with
        // turbo.
        carModel.renderer.material.SetFloat("_Offset",
                ((((0.15923567f * glowAnimation) * 1f) * gameOverRallenty) * (1f + turbo)));
        glowAnimation += 0.1f;
        if (!((glowAnimation <= 6.28f)))
            glowAnimation = 0f;
        // Car and glow shading: full shading at game over, turbo-driven after the intro, and set
        // by initialOffset during the intro. The override and the no-turbo case below take
        // precedence.
        if (gameOver != 0)
        {
            turbo += (1f - turbo) * 0.1f;
            carModel.renderer.material.SetFloat("_Shading", 1f);
        }
        else if (!((initialOffset >= 0.6f)))
        {
            carModel.renderer.material.SetFloat("_Shading", Mathf.Min(turbo * 2f, 1f));
            glowsModel.renderer.material.SetFloat("_Shading",
                    Mathf.Max(1f - turbo, 0f) +
                    (Mathf.Sin(glowAnimation) * 0.5f + 0.5f) * Mathf.Max(1f - turbo, 0f));
        }
        else
        {
            carModel.renderer.material.SetFloat("_Shading", initialOffset * 0.03f);
            glowsModel.renderer.material.SetFloat("_Shading",
                    (2f * Mathf.Max(1f - initialOffset * 0.03f, 0f)) +
                    ((Mathf.Sin(glowAnimation) * 0.5f) + 0.5f) * Mathf.Max(1f - initialOffset * 0.03f, 0f));
        }

        if (!((shadingOverride <= 0)))
        {
            carModel.renderer.material.SetFloat("_Shading", shadingOverride * 2f);
            shadingOverride -= 0.0025f;
        }
        else if (!((turbo >= 0.1f)))
        {
            carModel.renderer.material.SetFloat("_Shading", 0f);
            glowsModel.renderer.material.SetFloat("_Shading", 1f);
        }

        glowsModel.renderer.material.SetFloat("_Offset", glowAnimation * 0.15923567f);
        // Drains energy after the intro, outside the tutorial and transitions. Below 0 it drops
        // steadily by 0.0004 per frame toward -0.1. Above 0 it drains by energyDecrement only
        // without turbo and off the transition scenery.
        if (!((initialOffset >= 0.6f)) && (noSpawn < 1) && (tutorial == 0))
        {
            if (!((progress >= 0f)))
                progress -= 0.0004f;
            else if (!((turbo >= 0.1f)) && (transitionModule.gameObject != level))
                progress -= energyDecrement;
        }

        // The transition scenery refills energy by 0.025 per frame up to 0.2.
        if ((transitionModule.gameObject == level) && !((progress >= 0.2f)))
            progress += 0.025f;

        if (!((meters <= highScore)))
        {
            if (!stars.renderer.enabled)
                stars.renderer.enabled = true;
            stars.localPosition = Vector3.Lerp(stars.localPosition, starsPos, 0.1f);
            stars.localScale = Vector3.Lerp(stars.localScale, starsScale, 0.1f);
        }

        // When the game-over screen reports a record, the badge is restarted at its base size.
        if ((GAMEOVERScript.showGameOverHighScore != 0) && !((meters < highScore)))
        {
            highScoreTime = 1f;
            highScoreObj.localScale = new Vector3(0.2364248f, 0.2364248f, 0.2364248f);
        }

        // The run ends at -0.1. The record is saved first if meters beat it, then the end sounds
        // play and the engine stops. gameOver makes this happen only once.
        if (!((progress > -0.1f)))
        {
            progress = -0.1f;
            if (gameOver == 0)
            {
                if (!((meters <= highScore)))
                {
                    highScore = meters;
                    PlayerPrefs.SetFloat("HighScore", meters);
                }

                gameOver = (1);
                AudioSource.PlayClipAtPoint(gameOverSound, transform.position);
                AudioSource.PlayClipAtPoint(gameOverSound2, transform.position);
                engineSource.Stop();
                AudioSource.PlayClipAtPoint(brakeSound, transform.position);
            }
        }

        // Places the car on the current module with the same back-and-front sampling as
        // spawnObstacleDynamic, but half a segment apart, at the across fraction derived from
        // pathXOffset.
        var obj3 = meshes[roadModule];
        if (!(obj3 is MeshFilter))
            obj3 = RuntimeServices.Coerce(obj3, typeof(MeshFilter));
        meshFilter = (MeshFilter)obj3;
        pathSegmentIndex = (int)pathProgress;
        nextPathProgress = pathProgress + 1f;
        nextPathSegmentIndex = (int)nextPathProgress;
        num3 = 0.5f;
        num4 = 1f - (pathXOffset + 1f) * 0.5f;
        vector = Vector3.Lerp(smoothPointOnTrack(meshFilter, pathProgress + 0.5f - num3, num4),
                smoothPointOnTrack(meshFilter, pathProgress + 0.5f - (num3 * 2f), num4), 0.5f);
        vector2 = Vector3.Lerp(smoothPointOnTrack(meshFilter, pathProgress + 0.5f + num3, num4),
                smoothPointOnTrack(meshFilter, pathProgress + 0.5f + (num3 * 2f), num4), 0.5f);
        vector3 = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, 0f);
        vector4 = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, 1f);
        vector5 = Vector3.Normalize(vector4 - vector3);
        vector6 = Vector3.Normalize(vector2 - vector);
        // binormal is rebuilt from last frame's tangent and normal, then all three axes are moved
        // 20% toward their new values, which keeps the car's frame from snapping on sharp bends.
        vector7 = Vector3.Normalize(Vector3.Cross(tangent, normal));
        normal = Vector3.Lerp(normal, vector6, 0.2f);
        tangent = Vector3.Lerp(tangent, vector5, 0.2f);
        binormal = Vector3.Lerp(binormal, vector7, 0.2f);
        vector8 = smoothPointOnTrack(meshFilter, pathProgress + 0.5f, num4);
        // Takes the midpoint of the back and front samples, pulled 20% toward the exact point at
        // pathProgress.
        transform.position = Vector3.Lerp(vector, vector2, 0.5f);
        transform.position = Vector3.Lerp(transform.position, vector8, 0.2f);
        // roadDotProduct is measured before the car is turned to carOrientationVector with
        // binormal as up and lifted by 0.5.
        roadDotProduct = Vector3.Dot(transform.forward, tangent);
        transform.LookAt(transform.position + carOrientationVector, binormal);
        transform.Translate(0, 0.5f, 0);
        // Saved before updateCarMath advances pathProgress, so the segment-4 crossing test there
        // compares old and new values.
        lastPathProgress = pathProgress;
        // Turbo decays toward 0, four times slower with the cheat; a negative value climbs back by
        // 0.025 per frame.
        if (!((turbo <= 0)))
            if (cheat >= 8)
                turbo -= 0.003125f;
            else
                turbo -= 0.0125f;
        if (!((turbo >= 0)))
            turbo += 0.025f;
        if (!((invulnerability <= 0)))
            invulnerability -= 0.0125f;
        if (!((invulnerability >= 0)))
            invulnerability += 0.025f;
        // The camera is placed from the pose just set; updateCarMath's advance takes effect on the
        // next frame.
        moveCamera();
        updateCarMath();
    }
}
