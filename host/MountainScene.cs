// The MountainScene's own part: the Mountain level prefabs, characters and the objects only this area's scene holds.
using System;
using System.Globalization;
using UnityEngine;

public static class MountainScene
{
    private const int kGroundLayer = 11;        // "MountainGround", which JackMountain's and DroneRocket's raycasts look for
    private const int kPlayerLayer = 10;        // DroneTrigger's player layer
    private const float kGroundTop = -1.5f;
    private static readonly Vector3 kSpawnPoint = new Vector3(-4f, kGroundTop + 0.05f, 0f);

    private static GameObject s_checkpoint;

    /// <summary>Registers this area's Resources; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
        foreach (string key in new[] { "JackMountain", "JackMountain_V2", "JackMountain_V3" })
            EngineHost.RegisterResource(key, Jack(key));
        EngineHost.RegisterResource("MOUNTAIN/Drone", Drone());

        // The checkpoint RiverLevel spawns at the left edge of a chunk marked hasCheckpoint: its trigger is the child "Checkpoint".
        s_checkpoint = Make.Go("CheckpointFlag");
        GameObject trigger = Make.Go("Checkpoint", s_checkpoint, 0f, 3f);
        Make.Box(trigger, 2f, 6f, 10f);
        Make.Add<Checkpoint>(s_checkpoint, "m_respawnPoint", Make.Go("RespawnPoint", s_checkpoint, 0f, 0.05f).transform,
            "m_eventTrigger", trigger.AddComponent<EventTrigger>());

        // Chunks of 40 units, laid end to end from x -10: the start, the middle (its checkpoint at its left edge, x 30) and the
        // finish (a rock at x 80 to jump, the gap at 92-94, the end at 105); rank 2 runs the middle twice.
        GameObject start = Chunk("Start", -2f, 4f);
        Thing<MountainDeadly>("DeadlyZone", start, 12f, 1f);
        // A coin placed by its spawner, which loads "Coin" and leaves the coin in the chunk; a vulture that swoops on the runner.
        EngineHost.RegisterResource("Coin", Coin("Coin", null, 0f));
        Make.Go("CoinSpawner", start, 6f, kGroundTop + 1f).AddComponent<CoinSpawner>();
        Vulture(start, 16f);
        GameObject middle = Chunk("Middle", 0f, 8f);
        Make.Box(Make.Go("DroneTrigger", middle, -14f, 3f), 1f, 8f, 10f).gameObject.AddComponent<DroneTrigger>();
        Thing<MountainSpring>("Spring", middle, -8f, 0.25f);
        Thing<MountainStun>("Stun", middle, -2f, 1f);
        Boulder(middle, 14f);
        GameObject finish = Chunk("Finish", -4f, 8f);
        Rock("Rock", finish, -10f, 1f);
        Make.Box(Make.Go("Pit", finish, 3f, kGroundTop - 2.5f), 2f, 3f, 10f).gameObject.AddComponent<MountainPitfall>();
        Make.Add<MountainEndLevel>(Make.Box(Make.Go("End", finish, 15f, 3f), 1f, 8f, 10f).gameObject);
        Rock("EndWall", finish, 20.5f, 10f);
        // The finish chunk's ground has a 2-unit gap (x 92 to 94, the pit below it) before the end.
        GameObject ground = finish.transform.Find("Ground").gameObject;
        ground.transform.localPosition = new Vector3(-9f, kGroundTop - 1.5f, 0f);
        ground.GetComponent<BoxCollider>().size = new Vector3(22f, 3f, 10f);
        Solid(Make.Go("Ground2", finish, 12f, kGroundTop - 1.5f), 16f, 3f);
        Solid(Make.Go("PitFloor", finish, 3f, kGroundTop - 6f), 2f, 1f);

        EngineHost.RegisterResource("LevelPrefabs/ml01", Make.Level("ml01", start, false, middle, true, finish, false));
        EngineHost.RegisterResource("LevelPrefabs/ml02", Make.Level("ml02", start, false, middle, true, middle, true, finish, false));
    }

    /// <summary>Adds this area's game manager to the given object, with the area's own objects in the scene; LevelScene sets the shared fields.</summary>
    public static BaseGameManager BuildScene(GameObject managerObject, Camera mainCamera)
    {
        MountainCameraFollow cameraFollow = mainCamera.gameObject.AddComponent<MountainCameraFollow>();
        mainCamera.transform.position = kSpawnPoint + new Vector3(4.3f, 3f, -90f);
        Make.Add<RiverPrefabHolder>(Make.Go("LevelPrefabHolder"), "m_checkpointPrefab", s_checkpoint.GetComponent<Checkpoint>(),
            "m_backgroundPrefabs", new GameObject[0]);

        // Jack hangs from the intro helicopter, 3 units above the spawn point; the hang point turns him upright.
        GameObject intro = Make.Go("IntroHelicopter", null, kSpawnPoint.x, kSpawnPoint.y + 3f);
        Animation introAnimation = intro.AddComponent<Animation>();
        introAnimation.AddClip(new AnimationClip(), "IntroFlyBy");
        introAnimation.clip = introAnimation.GetClip("IntroFlyBy");
        GameObject hangPoint = Make.Go("HangPoint", intro);
        hangPoint.transform.rotation = Quaternion.Inverse(Quaternion.Euler(180f, 90f, 90f));
        MountainHelicopter chaser = Make.Go("Helicopter").AddComponent<MountainHelicopter>();
        Make.Go("HostScreen").AddComponent<HostMountainScreen>();

        return Make.Add<MountainGameManager>(managerObject,
            "m_originalSpawnPoint", kSpawnPoint,
            "m_mountainCameraFollow", cameraFollow,
            "m_mountainHelicopter", chaser,
            "m_introHelicopterAnimation", introAnimation,
            "m_introHelicopterParentObj", hangPoint.transform,
            "m_caughtByHelicopterAudio", Make.Go("CaughtSound", managerObject).AddComponent<AudioSource>());
    }

    /// <summary>The runner: capsule on his feet, rigidbody, animations, helmets, super-jack effect and sounds.</summary>
    private static GameObject Jack(string name)
    {
        GameObject jack = Make.Go(name);
        jack.tag = "Player";
        jack.layer = kPlayerLayer;
        Rigidbody body = jack.AddComponent<Rigidbody>();
        CapsuleCollider capsule = jack.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0f, 1f, 0f);
        capsule.height = 2f;
        capsule.radius = 0.5f;
        GameObject superMagnetHelmet = Make.Go("HelmetSuperMagnet", jack, 0f, 2f);
        superMagnetHelmet.SetActive(false);

        GameObject magnetField = Make.Go("CoinMagnetField");
        magnetField.AddComponent<SphereCollider>().radius = 5f;
        magnetField.GetComponent<SphereCollider>().isTrigger = true;
        magnetField.AddComponent<MagneticCoinField>();

        Make.Character<JackMountain>(jack, magnetField,
            "m_helmetSuperCoinMagnet", superMagnetHelmet,
            "m_invincibilityAudio", Make.Go("InvincibilityAudio", jack).AddComponent<AudioSource>(),
            "m_magnetAudio", Make.Go("MagnetAudio", jack).AddComponent<AudioSource>(),
            "m_runFastEffectPrefab", Make.Go("RunFastEffect"),
            "m_runFastEffectOffset", new Vector3(-0.5f, 1f, 0f),
            "m_jump1Audio", Make.Go("Jump1Audio", jack).AddComponent<AudioSource>(),
            "m_jump2Audio", Make.Go("Jump2Audio", jack).AddComponent<AudioSource>(),
            "m_finishLevelAudio", new AudioClip());
        Animation animation = jack.GetComponentInChildren<Animation>();
        foreach (string clip in new[] { "Run", "Jump", "Slide", "Dive", "RunHit", "RunDie", "HangOnChopper" })
            animation.AddClip(new AnimationClip(), clip);
        return jack;
    }

    /// <summary>"MOUNTAIN/Drone": flies in over the runner and drops three rockets that skim the ground towards him.</summary>
    private static GameObject Drone()
    {
        GameObject rocket = Make.Go("Rocket");
        Make.Box(rocket, 1f, 0.5f, 1f);
        GameObject trail = Make.Go("Trail", rocket);
        trail.SetActive(false);
        Make.Add<DroneRocket>(rocket, "explosion", Make.Go("Explosion"), "rocketTrail", trail);
        rocket.AddComponent<EnemyInfo>();
        GameObject drone = Make.Go("Drone");
        Make.Add<Drone>(drone, "prefabRocket", rocket);
        return drone;
    }

    /// <summary>A level chunk: its left and right edges, its end trigger, the ground, and the coin and enemy at these x offsets.</summary>
    private static GameObject Chunk(string name, float coinX, float enemyX)
    {
        GameObject chunk = Make.Go(name, null, 10f);
        Make.Box(chunk, 1f, 20f, 10f).center = new Vector3(19.5f, 0f, 0f);
        Make.Add<BaseLevelChunk>(chunk, "m_leftMost", Make.Go("LeftMost", chunk, -20f, kGroundTop).transform,
            "m_rightMost", Make.Go("RightMost", chunk, 20f, kGroundTop).transform);
        Solid(Make.Go("Ground", chunk, 0f, kGroundTop - 1.5f), 40f, 3f);

        Coin(name == "Start" ? "Coin" : name + "Coin", chunk, coinX);

        // The enemy hurts on contact; its head is the weak spot a stomp hits (a bounce and a coin).
        GameObject enemy = Make.Go(name == "Start" ? "Enemy" : name + "Enemy", chunk, enemyX, kGroundTop + 0.75f);
        Make.Box(enemy, 1f, 1.5f, 10f);
        Make.Add<EnemyInfo>(enemy, "onlyAttackOnce", false);
        GameObject head = Make.Go(enemy.name + "Head", enemy, 0f, 1f);
        Make.Box(head, 1f, 0.5f, 10f);
        Make.Add<Enemy>(enemy, "m_weakSpotTrigger", head.AddComponent<EventTrigger>());
        return chunk;
    }

    private static GameObject Coin(string name, GameObject chunk, float x)
    {
        GameObject coin = Make.Go(name, chunk, x, kGroundTop + 1f);
        coin.tag = "Coin";
        coin.AddComponent<SphereCollider>().isTrigger = true;
        Material single = new Material(Shader.Find("Diffuse"));
        Make.Add<Coin>(coin, "coinSingle", single, "coinDouble", new Material(Shader.Find("Diffuse")), "coinMeshRenderer", Renderer(coin, single));
        return coin;
    }

    /// <summary>A vulture perched above the ground: the runner entering "VultureZone" sets it swooping so that it passes
    /// him as he gets there; the Freeze Bomb stops its animation.</summary>
    private static void Vulture(GameObject chunk, float x)
    {
        GameObject vulture = Make.Go("Vulture", chunk, x, kGroundTop + 3f);
        Animation animation = vulture.AddComponent<Animation>();
        foreach (string clip in new[] { "Idle", "Swoop", "Swoop_Idle" })
            animation.AddClip(new AnimationClip(), clip);
        animation.clip = animation.GetClip("Idle");
        vulture.AddComponent<AudioSource>();
        GameObject zone = Make.Go("VultureZone", vulture, -8f, 1f);
        Make.Box(zone, 1f, 8f, 10f);
        Make.Add<VultureSwoop>(vulture, "m_playerTrigger", zone.AddComponent<EventTrigger>());
        Make.Add<FreezeAnimation>(vulture, "characterAnimation", animation);
    }

    private static MeshRenderer Renderer(GameObject go, Material material)
    {
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.material = material;
        return renderer;
    }

    /// <summary>A solid box on the ground layer, centred on the object.</summary>
    private static void Solid(GameObject go, float width, float height)
    {
        go.layer = kGroundLayer;
        Make.Box(go, width, height, 10f, false);
    }

    /// <summary>A solid rock standing on the ground: it stops the runner until he jumps over it.</summary>
    private static void Rock(string name, GameObject chunk, float x, float height)
    {
        Solid(Make.Go(name, chunk, x, kGroundTop + height / 2f), 1f, height);
    }

    /// <summary>A trigger of the given height standing on the ground, with the component that reacts to the runner.</summary>
    private static T Thing<T>(string name, GameObject chunk, float x, float height) where T : Component
    {
        GameObject go = Make.Go(name, chunk, x, kGroundTop + height / 2f);
        Make.Box(go, 1f, height, 10f);
        return go.AddComponent<T>();
    }

    /// <summary>A boulder waiting on the slope ahead; the runner entering its zone sets it rolling towards him.</summary>
    private static void Boulder(GameObject chunk, float x)
    {
        GameObject boulder = Make.Go("Boulder", chunk, x, kGroundTop + 1.01f);
        boulder.AddComponent<Rigidbody>();
        boulder.AddComponent<SphereCollider>().radius = 1f;
        GameObject zone = Make.Go("BoulderZone", boulder, -10f, 2f);
        Make.Box(zone, 1f, 8f, 10f);
        Make.Add<BoulderObstacle>(boulder, "m_eventTrigger", zone.AddComponent<EventTrigger>(),
            "m_enemyInfo", boulder.AddComponent<EnemyInfo>(), "m_audioSource", Make.Go("RollSound", boulder).AddComponent<AudioSource>());
    }
}

/// <summary>The screen's part for what `show` can't read off a widget: where Jack is ("Jack: x, y") and how far
/// behind him the chasing helicopter flies ("Helicopter: n behind"), as labels on the HUD.</summary>
public class HostMountainScreen : MonoBehaviour
{
    private UILabel m_jackLabel, m_helicopterLabel;

    private void Start()
    {
        // The scene file's names: the level's checkpoint triggers, left to right, "Checkpoint", "Checkpoint2"...
        Checkpoint[] checkpoints = FindObjectsOfType<Checkpoint>();
        Array.Sort(checkpoints, (a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
        for (int i = 1; i < checkpoints.Length; i++)
            checkpoints[i].transform.Find("Checkpoint").name = "Checkpoint" + (i + 1);
        GameObject hudRoot = (GameObject)Make.Get(FindObjectOfType(typeof(GameHUD)), "m_HUDRoot");
        m_jackLabel = Make.Label("Jack", hudRoot);
        m_helicopterLabel = Make.Label("Helicopter", hudRoot);
    }

    private void LateUpdate()
    {
        JackMountain jack = (JackMountain)FindObjectOfType(typeof(JackMountain));
        MountainHelicopter helicopter = (MountainHelicopter)FindObjectOfType(typeof(MountainHelicopter));
        if (jack == null || helicopter == null)
            return;
        Vector3 p = jack.transform.position;
        m_jackLabel.text = Number(p.x) + ", " + Number(p.y);
        m_helicopterLabel.text = Number(p.x - helicopter.transform.position.x) + " behind";
    }

    private static string Number(float value)
    {
        return value.ToString("0.0", CultureInfo.InvariantCulture);
    }
}
