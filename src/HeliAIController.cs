/*
 * Drives an enemy helicopter that follows a path through the hoMove component and repeatedly
 * performs one task: dropping sky divers or shooting at the player or the city target. Tasks are
 * started either by the public HeliHoMovePoint entry point or, when taskDependency is Time, by a
 * coroutine that reschedules itself after each run. Damage drains engine power shown on a bar. At
 * zero the helicopter stops its path, falls as a physics body with fire attached, reports to the
 * level manager according to its destroy type, and is removed after 3 seconds. The waitTime field
 * is shared by firing, sky diver drops and the timed loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeliAIController : MonoBehaviour
{
    #region VARIABLE

    public PathManager path;
    private hoMove _hoMove;

    public float delayTime;
    public bool startMove;

    public Transform playerTarget;
    public Transform cityTarget;

    [System.Serializable]
    public class Engine
    {
        public bool isDestory = false;
        public AudioClip destroySound;

        public float power;
        public float currentPower;

        public Image powerBar;
        public GameObject fireParticle;
    }
    public Engine engine;

    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public InputControl inputController;
    [HideInInspector]
    public KS_GameController levelManager;
    public bool rocketLauncherhints;

    [System.Serializable]
    public class FireGameObject
    {
        public GameObject bulletPrefab;
        public GameObject firePoint;
        public float range;
        public AudioClip fireSound;
    }

    public FireGameObject fire;

    public bool pathPointDelay;

    public float dependencyTime;
    public bool startDelay = false;

    public enum TaskDependencies { HoMove_Point, Time }
    public TaskDependencies taskDependency;
    public enum HeliTask { SkyDivers, Fire, None }
    public HeliTask heliTask = HeliTask.SkyDivers;
    public enum HeliDestroyType { None, SpecialType, EnemiesType, Normal }
    public HeliDestroyType heliDestroyType;

    [System.Serializable]
    public class SkyDivers
    {
        public string name = "Commando Sky Diver";
        public GameObject CommandoEnmey;
        public GameObject LeveLEnemiesGroup;
        public Transform AlertPos;
        public int[] hoMoveNotDropPoint;
    }
    public SkyDivers[] skyDivers;
    public int totalSkyDivers;
    public int currentSkyDiver;


    #endregion

    /// <summary>
    /// Starts at 3 seconds and becomes dependencyTime after a shot, after a drop, or when
    /// startDelay is set; the timed loop draws each delay from 0 to waitTime.
    /// </summary>
    private float waitTime = 3;
    /// <summary>
    /// Holds the running bar-hide coroutine so that each new hit can restart the 5-second timer.
    /// </summary>
    private Coroutine powerBarRoutine;
    #region START UPDATE

    void Awake()
    {
        // Power starts full, so the bar ratio currentPower / power begins at 1.
        engine.currentPower = engine.power;
        inputController = FindObjectOfType<InputControl>();
        levelManager = FindObjectOfType<KS_GameController>();
        audioSource = gameObject.GetComponentInChildren<AudioSource>();
    }

    /// <summary>
    /// Prefers the FPS player or the tank when it is within fire.range, otherwise the city target,
    /// and stores the choice in playerTarget for Fire to aim at; Vector3.one is returned as the
    /// no-target marker that Fire checks.
    /// </summary>
    private Vector3 GetTargetPos()
    {
        if (KS_GameController.Instance.playerType.Equals(KS_GameController.PlayerType.FPS))
        {
            if (  Vector3.Distance(inputController.gameObject.transform.position, transform.position) < fire.range)
            {
                playerTarget = inputController.gameObject.transform;
                return playerTarget.position;
            }
        }
        else if (KS_GameController.Instance.playerType.Equals(KS_GameController.PlayerType.Tank))
        {
            if (  Vector3.Distance(KS_GameController.Instance.controls.tankControls.player.transform.position, transform.position) < fire.range)
            {
                playerTarget = KS_GameController.Instance.controls.tankControls.player.transform;
                return playerTarget.position;
            }
        }

        if (cityTarget)
        {
            playerTarget = cityTarget;
            return playerTarget.position;
        }

        print("Return vector3.one");
        return Vector3.one;
    }
    void Start()
    {
        _hoMove = gameObject.GetComponent<hoMove>();
        // Drops stop once currentSkyDiver reaches this count, which is the number of entries.
        totalSkyDivers = skyDivers.Length;
        if (startMove)
            StartHeli();

        // Only Time mode starts the loop here; in HoMove_Point mode tasks run only when
        // HeliHoMovePoint is called.
        if (taskDependency.Equals(TaskDependencies.Time))
        {
            TaskDependencyOnTime();
        }

        // Needs a scene object tagged CityTarget; FindGameObjectWithTag gives null when none
        // exists, and reading transform from that throws.
        cityTarget = GameObject.FindGameObjectWithTag("CityTarget").transform;
    }

    void Update()
    {
        // PageDown forces a drop regardless of heliTask or taskDependency.
        if (Input.GetKeyDown(KeyCode.PageDown))
        {
            ThrowSkyDiverCommado();
        }



    }

    /// <summary>
    /// A None helicopter ignores all damage until its divers are used up and ThrowSkyDiverCommado
    /// turns it into Normal.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (heliDestroyType.Equals(HeliDestroyType.None))
        {
            return;
        }

        print("Damage");
        // Each hit shows the bar's parent and turns it to face the main camera.
        engine.powerBar.gameObject.transform.parent.gameObject.SetActive(true);
        engine.powerBar.gameObject.transform.parent.gameObject.transform.LookAt(Camera.main.gameObject.transform);
        engine.currentPower -= damage;
        // For example, power 100 and two hits of 30 leave currentPower 40 and a fill of 0.4.
        engine.powerBar.fillAmount = engine.currentPower / engine.power;

        // The isDestory flag makes the destruction sequence run once, even when later hits push
        // power further below zero; the bar and its hide timer still update on those hits.
        if (engine.currentPower <= 0 && !engine.isDestory)
        {
            engine.isDestory = true;
            audioSource.clip = engine.destroySound;

            // Path movement is stopped before the hoMove component is removed; the Rigidbody then
            // takes over with gravity, no constraints and a spin about z.
            _hoMove.Stop();

            Rigidbody rb = _hoMove.gameObject.GetComponent<Rigidbody>();

            rb.isKinematic = false;
            rb.useGravity = true;
            rb.constraints = RigidbodyConstraints.None;

            Destroy(_hoMove);
            // The torque vector works out to (0, 0, 1.25), applied as a velocity change.
            rb.AddTorque(new Vector3(0, 0, 0.25f) * 5, ForceMode.VelocityChange);

            GameObject fireGamobj = Instantiate(engine.fireParticle, gameObject.transform.position, Quaternion.identity);
            // The fire effect is raised 0.5 above the helicopter and parented to it so that it
            // falls with the body.
            fireGamobj.transform.position = new Vector3(fireGamobj.transform.position.x, fireGamobj.transform.position.y + 0.5f, fireGamobj.transform.position.z);
            fireGamobj.transform.parent = gameObject.transform;

            // Only EnemiesType and SpecialType report to the level manager; Normal just falls and
            // is removed.
            if (heliDestroyType.Equals(HeliDestroyType.EnemiesType))
            {

                levelManager.EnemyDie();
            }
            else if (heliDestroyType.Equals(HeliDestroyType.SpecialType))
            {

                levelManager.HeliDestroy();
            }

            // The 3-second delay leaves time for the fall before removal.
            Destroy(gameObject, 3.0f);
        }

        if (powerBarRoutine != null)
            StopCoroutine(powerBarRoutine);
        powerBarRoutine = StartCoroutine(PowerBar());

    }

    /// <summary>
    /// Hides the bar 5 seconds after the latest hit, because ApplyDamage restarts this coroutine on
    /// every hit.
    /// </summary>
    IEnumerator PowerBar()
    {
        yield return new WaitForSeconds(5);
        engine.powerBar.gameObject.transform.parent.gameObject.SetActive(false);
        StopCoroutine(PowerBar());

    }

    /// <summary>
    /// With pathPointDelay, each waypoint gets a random stop between a fifth of delayTime and
    /// delayTime; for example, delayTime 10 gives 2 to 10 seconds. StopAtPoint must have at least
    /// as many entries as there are waypoints.
    /// </summary>
    void StartHeli()
    {
        _hoMove.SetPath(path);
        _hoMove.StartMove();
        if (pathPointDelay)
            for (int i = 0; i < path.waypoints.Length; i++)
            {
                _hoMove.StopAtPoint[i] = Random.Range(delayTime / 5, delayTime);
            }
    }
    #endregion

    #region FIRE

    void Fire()
    {
        // Skips firing when there is no target or the helicopter is destroyed.
        if (GetTargetPos() == Vector3.one || engine.isDestory)
        {
            return;
        }

        fire.firePoint.transform.LookAt(playerTarget);
        waitTime = dependencyTime;

        Ray ray = new Ray(fire.firePoint.transform.position, fire.firePoint.transform.forward);
        RaycastHit hit;

        // A bullet is spawned only when the first thing the ray hits within range is tagged
        // Player, CityTarget or Tank, so any other collider in between blocks the shot.
        if (Physics.Raycast(ray, out hit, fire.range))
        {
            Debug.DrawLine(fire.firePoint.transform.position, hit.point, Color.green, 1);
            if (hit.collider.tag.Equals("Player") || hit.collider.tag.Equals("CityTarget") || hit.collider.tag.Equals("Tank"))
            {
                GameObject bullet = Instantiate(fire.bulletPrefab, fire.firePoint.transform.position, fire.firePoint.transform.rotation);
                bullet.transform.LookAt(playerTarget);
                audioSource.PlayOneShot(fire.fireSound);
            }
        }
    }

    #endregion

    #region DEPENDENY ON TIME

    /// <summary>
    /// Starts one round of the timed loop; the loop ends once the helicopter is destroyed or the
    /// mode is no longer Time.
    /// </summary>
    void TaskDependencyOnTime()
    {
        if (engine.isDestory || taskDependency.Equals(TaskDependencies.HoMove_Point))
        {
            return;
        }

        if (startDelay)
        {
            waitTime = dependencyTime;
        }
        StopCoroutine("TaskDependenyOnTime");
        // waitTime * 0 is 0, so the delay lies between 0 and waitTime; for example, waitTime 3
        // gives 0 to 3 seconds.
        StartCoroutine(TaskDependenyOnTime(Random.Range(waitTime * 0, waitTime)));
    }

    IEnumerator TaskDependenyOnTime(float time)
    {
        yield return new WaitForSeconds(time);
        if (heliTask.Equals(HeliTask.SkyDivers))
        {
            ThrowSkyDiverCommado();
        }
        else if (heliTask.Equals(HeliTask.Fire))
        {
            Fire();
        }

        StopCoroutine("TaskDependenyOnTime");
        // Calling the starter again after the task is what keeps the timed loop going.
        TaskDependencyOnTime();

    }
    #endregion

    /// <summary>
    /// The point-driven counterpart of the timed loop, ignored in Time mode and after destruction.
    /// </summary>
    public void HeliHoMovePoint()
    {
        if (engine.isDestory || taskDependency.Equals(TaskDependencies.Time))
        {
            return;
        }

        if (heliTask.Equals(HeliTask.SkyDivers))
        {
            ThrowSkyDiverCommado();
        }
        else if (heliTask.Equals(HeliTask.Fire))
        {
            Fire();
        }
        else if (heliTask.Equals(HeliTask.None))
        { }
    }

    #region SKYDIVERS


    /// <summary>
    /// Drops at most one diver per call: the first entry whose diver object is set and inactive and
    /// whose enemy group is active. If the current path point appears in that entry's
    /// hoMoveNotDropPoint list, the whole call returns without trying later entries.
    /// </summary>
    void ThrowSkyDiverCommado()
    {
        // Once every diver is dropped, a helicopter that ignored damage (None) becomes Normal and
        // can be destroyed; special and enemy helicopters keep their type and still report when
        // destroyed.
        if (currentSkyDiver >= totalSkyDivers)
        {
            if (heliDestroyType.Equals(HeliDestroyType.None))
                heliDestroyType = HeliDestroyType.Normal;
            return;
        }

        for (int i = 0; i < totalSkyDivers; i++)
        {
            if (!skyDivers[i].CommandoEnmey.Equals(null) && skyDivers[i].LeveLEnemiesGroup.activeInHierarchy && (!skyDivers[i].CommandoEnmey.activeInHierarchy))
            {
                foreach (int p in skyDivers[i].hoMoveNotDropPoint)
                {
                    if (p.Equals(_hoMove.currentPoint))
                        return;
                }
                waitTime = dependencyTime;

                print("Sky diver index :" + i);

                // The diver and its alert position come from the entry that passed the checks;
                // currentSkyDiver counts the drops.
                GameObject skyDiverObject = skyDivers[i].CommandoEnmey;
                skyDiverObject.SetActive(true);
                // Unparenting lets the diver fall on its own, and it is not removed when the
                // helicopter is destroyed.
                skyDiverObject.transform.parent = null;
                skyDiverObject.GetComponent<SkyDiver>().AlertPos = skyDivers[i].AlertPos;
                currentSkyDiver++;
                // On a SpecialType helicopter, the rocket launcher hint appears only on the first
                // drop.
                if (heliDestroyType.Equals(HeliDestroyType.SpecialType) && !rocketLauncherhints)
                {
                    FindObjectOfType<GamePlayController>().ShowMessage("Destroy Heli", "Use Rocket Launcher  and destroy Helicopter");
                    rocketLauncherhints = true;
                }
                return;
            }
        }

    }

    #endregion
}
