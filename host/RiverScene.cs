// The RiverScene's own part: the River level prefabs, the swimming Jack, and the objects only this area's scene holds.
using System;
using System.Globalization;
using UnityEngine;

public static class RiverScene
{
    // Jack starts near the surface (the river's surface is at 6.5); the level's objects sit on his line.
    private static readonly Vector3 kSpawnPoint = new Vector3(-4f, 5f, 0f);
    private const float kChunkHalfWidth = 15f;

    private static GameObject s_checkpoint;

    /// <summary>Registers this area's Resources; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
        Attack attack = Make.Go("Attack").AddComponent<Attack>();
        GameObject swimFast = Make.Go("SwimFastEffect");
        swimFast.AddComponent<ParticleSystem>();
        GameObject magnetField = Make.Go("CoinMagnetField");
        Make.Box(magnetField, 6f, 6f, 6f);
        magnetField.AddComponent<MagneticCoinField>();
        foreach (string key in new[] { "JackRiver", "JackRiver_V2", "JackRiver_V3" })
            EngineHost.RegisterResource(key, Jack(key, attack, swimFast, magnetField));

        // The checkpoint RiverLevel.SpawnCheckPoint places at the left edge of a chunk that has one.
        s_checkpoint = Make.Go("RiverCheckpoint");
        GameObject respawn = Make.Go("RespawnPoint", s_checkpoint, 0f, kSpawnPoint.y);
        GameObject checkpointTrigger = Make.Go("Checkpoint", s_checkpoint, 0f, kSpawnPoint.y);
        Make.Box(checkpointTrigger, 1f, 14f, 4f);
        Make.Add<Checkpoint>(s_checkpoint, "m_respawnPoint", respawn.transform, "m_eventTrigger", checkpointTrigger.AddComponent<EventTrigger>());

        // Three chunks 30 wide: the start (the first punch, ink, air, a mine, coral, the bobbing enemy), the middle (checkpoint, eels, poison bubbles, a falling mine, gator), the end (skill shot, vine).
        GameObject explosion = Make.Go("MineExplosion");
        BaseLevelChunk start = Chunk("RiverChunkStart", 7f);
        Coin("Coin", start, -5f);
        Piranha("Piranha", start, -1f, 2f);
        GameObject ink = Thing("Ink", start, 3f);
        Make.Add<InkSplatObstacle>(ink, "m_model", Make.Go("InkModel", ink));
        Make.Add<RiverAirBubble>(Thing("Air", start, 5f, 1f), "m_airAmount", 10f);
        Mine(start, 11f, explosion);
        Thing("Coral", start, 13f, -3f).AddComponent<RiverCoral>();
        // A fish swimming left at 2 a second, met about 5.6 s into the swim; it hurts on every touch.
        GameObject fish = Spawnable<MoveHorizontally>("Enemy", start, 21f);
        Make.Add<EnemyInfo>(fish, "onlyAttackOnce", false);
        fish.AddComponent<RiverEnemyAttackable>();
        // An enemy bobbing between 6 and 4 across Jack's line, punchable; the Freeze Bomb stops it and shows the ice on it.
        EngineHost.RegisterResource("FreezeEffect", Make.Go("FreezeEffect"));
        GameObject bobber = Spawnable<OscillateVertically>("OscillatingEnemy", start, 8f);
        Make.Set(bobber.GetComponent<OscillateVertically>(), "m_maxY", kSpawnPoint.y + 1f);
        Make.Set(bobber.GetComponent<OscillateVertically>(), "m_minY", kSpawnPoint.y - 1f);
        bobber.AddComponent<EnemyInfo>();
        bobber.AddComponent<RiverEnemyAttackable>();
        bobber.AddComponent<FreezeEffect>();

        BaseLevelChunk middle = Chunk("RiverChunkMiddle", 0f);
        Coin("Coin2", middle, 3f);
        Gator(middle, 7f);
        Eels(middle, -11f);
        // A vent on the bed lets a poison bubble rise every 1.5 s; a frozen bubble stops and can't be touched.
        GameObject bubble = Make.Go("PoisonBubble");
        Make.Box(bubble);
        bubble.AddComponent<EnemyInfo>();
        bubble.AddComponent<PoisonBubble>();
        bubble.AddComponent<DisableColliderOnFreeze>();
        Make.Add<GameObjectEmitter>(Make.Go("BubbleVent", middle.gameObject, -7f, kSpawnPoint.y - 8f), "m_objectToSpawn", bubble);
        FallingMine(middle, -3f, explosion);

        BaseLevelChunk end = Chunk("RiverChunkEnd", 0f);
        Coin("Coin3", end, -10f);
        Thing("SkillShot", end, -9f).AddComponent<RiverSkillShotStart>();
        Thing("SkillShotEnd", end, -5f).AddComponent<RiverSkillShotEnd>();
        Thing("End", end, 11f, 0f, 14f).AddComponent<RiverEndLevelVine>();

        // Rank 2 swims the same chunks.
        foreach (string key in new[] { "rl01", "rl02" })
            EngineHost.RegisterResource("LevelPrefabs/" + key, Make.Level(key, start.gameObject, false, middle.gameObject, true, end.gameObject, false));
    }

    /// <summary>Adds this area's game manager to the given object, with the area's own objects in the scene; LevelScene sets the shared fields.</summary>
    public static BaseGameManager BuildScene(GameObject managerObject, Camera mainCamera)
    {
        Make.Add<RiverPrefabHolder>(Make.Go("RiverPrefabHolder"), "m_checkpointPrefab", s_checkpoint.GetComponent<Checkpoint>(),
            "m_backgroundPrefabs", new GameObject[0]);

        // The camera keeps 6 ahead of Jack; the backdrop behind the water is what a drag's ray lands on.
        mainCamera.transform.position = new Vector3(kSpawnPoint.x + 6f, 3f, -10f);
        RiverCameraFollow follow = mainCamera.gameObject.AddComponent<RiverCameraFollow>();
        Make.Box(Make.Go("Backdrop", mainCamera.gameObject, 0f, 0f, 30f), 200f, 100f, 1f, false);

        // The ink splat in front of the camera; its animated part shows while it plays.
        GameObject ink = Make.Go("InkSplat", mainCamera.gameObject, 0f, 0f, 5f);
        GameObject splat = Make.Sprite("Splat", ink, "InkSplat").gameObject;
        splat.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Particles/Additive"));
        InkSplat inkSplat = Make.Add<InkSplat>(ink, "m_animation", splat.AddComponent<Animation>());

        Make.Go("RiverScreen").AddComponent<HostRiverScreen>();
        return Make.Add<RiverGameManager>(managerObject, "m_riverCameraFollow", follow, "m_inkSplat", inkSplat,
            "m_originalSpawnPoint", kSpawnPoint);
    }

    /// <summary>The swimming Jack: his collider, model, helmets, power-up effects, punch, dash and shock effects.</summary>
    private static GameObject Jack(string key, Attack attack, GameObject swimFast, GameObject magnetField)
    {
        GameObject jack = Make.Go(key);
        Make.Box(jack, 1f, 2f, 1f);
        GameObject deepSea = Make.Go("HelmetDeepSea", jack);
        GameObject neckPiece = Make.Go("HelmetNeckPiece", jack);
        GameObject shock = Make.Go("ElectricalEffects", jack);
        deepSea.SetActive(false);
        neckPiece.SetActive(false);
        shock.SetActive(false);
        Make.Character<RiverCharacter>(jack, magnetField,
            "m_breathCriticalAudio", Make.Go("BreathCritical", jack).AddComponent<AudioSource>(),
            "m_attackPrefab", attack,
            "m_swimFastEffectPrefab", swimFast,
            "m_HelmetDeepSea", deepSea,
            "m_HelmetNeckPiece", neckPiece,
            "m_electricalDamageEffects", shock,
            "m_electrifiedAudioClip", new AudioClip());
        return jack;
    }

    /// <summary>A chunk prefab 30 wide around its pivot at x; its own box, at its right edge, is the end-of-chunk trigger.</summary>
    private static BaseLevelChunk Chunk(string name, float x)
    {
        GameObject chunk = Make.Go(name, null, x);
        Make.Box(chunk, 1f, 14f, 4f).center = new Vector3(kChunkHalfWidth, kSpawnPoint.y, 0f);
        return Make.Add<RiverLevelChunk>(chunk, "m_leftMost", Make.Go("LeftMost", chunk, -kChunkHalfWidth).transform,
            "m_rightMost", Make.Go("RightMost", chunk, kChunkHalfWidth).transform);
    }

    /// <summary>A trigger box in the chunk, at x from its pivot and dy from Jack's line.</summary>
    private static GameObject Thing(string name, BaseLevelChunk chunk, float x, float dy = 0f, float height = 2f)
    {
        GameObject go = Make.Go(name, chunk.gameObject, x, kSpawnPoint.y + dy);
        Make.Box(go, 1f, height, 2f);
        return go;
    }

    private static GameObject Spawnable<T>(string name, BaseLevelChunk chunk, float x) where T : WaitForSignalSpawnable
    {
        GameObject go = Thing(name, chunk, x);
        go.AddComponent<T>();
        return go;
    }

    private static void Coin(string name, BaseLevelChunk chunk, float x)
    {
        GameObject coin = Thing(name, chunk, x);
        coin.tag = "Coin";
        Material single = new Material(Shader.Find("Diffuse"));
        MeshRenderer renderer = coin.AddComponent<MeshRenderer>();
        renderer.material = single;
        Make.Add<Coin>(coin, "coinSingle", single, "coinDouble", new Material(single), "coinMeshRenderer", renderer);
    }

    /// <summary>A piranha that waits its delay, then lunges 15 to the left and back, again and again; punching kills it.</summary>
    private static void Piranha(string name, BaseLevelChunk chunk, float x, float delay)
    {
        GameObject piranha = Spawnable<Piranha>(name, chunk, x);
        Make.Set(piranha.GetComponent<Piranha>(), "m_initialDelay", delay);
        piranha.AddComponent<EnemyInfo>();
        piranha.AddComponent<RiverEnemyAttackable>();
    }

    /// <summary>A gator that lunges at Jack once he swims into its sense trigger ("GatorSense").</summary>
    private static void Gator(BaseLevelChunk chunk, float x)
    {
        GameObject gator = Thing("Gator", chunk, x);
        GameObject sense = Make.Go("GatorSense", gator, -4f);
        Make.Box(sense, 8f, 14f, 4f);
        gator.AddComponent<EnemyInfo>();
        gator.AddComponent<RiverEnemyAttackable>();
        Make.Add<RiverGator>(gator, "m_eventTrigger", sense.AddComponent<EventTrigger>(), "m_animation", gator.AddComponent<Animation>());
    }

    /// <summary>Two eels, on the bed and at the surface, with the arc between them across Jack's line: on 2 s, off 1 s; it shocks him while on.</summary>
    private static void Eels(BaseLevelChunk chunk, float x)
    {
        GameObject eels = Make.Go("Eels", chunk.gameObject, x, kSpawnPoint.y);
        GameObject arc = Make.Go("Arc", eels, 0f, -2f);
        Make.Box(arc, 1f, 6f, 2f);
        Make.Add<ElectricEnemy>(arc, "m_enemyInfo", arc.AddComponent<EnemyInfo>());
        Make.Add<ElectricEels>(eels, "m_eel1", Make.Go("Eel1", eels, 0f, -5f).transform, "m_eel2", Make.Go("Eel2", eels, 0f, 1f).transform,
            "m_electricity", arc);
    }

    /// <summary>A mine above the water: Jack in "FallingMineWarning" sets it spinning, in "FallingMineAttack" it drops on him;
    /// touched, it costs HP and explodes. The Freeze Bomb pauses its drop.</summary>
    private static void FallingMine(BaseLevelChunk chunk, float x, GameObject explosion)
    {
        GameObject mine = Thing("FallingMine", chunk, x, 3.5f, 1f);
        mine.AddComponent<EnemyInfo>();
        mine.AddComponent<iTweenFreeze>();
        Make.Add<FallingObstacle>(mine, "m_playerWarningTrigger", Thing("FallingMineWarning", chunk, x - 4f, 0f, 14f).AddComponent<EventTrigger>(),
            "m_playerAttackTrigger", Thing("FallingMineAttack", chunk, x - 1f, 0f, 14f).AddComponent<EventTrigger>(),
            "m_mineModel", Make.Go("MineModel", mine), "m_explosionFXPrefab", explosion);
    }

    /// <summary>A mine that costs HP on contact and blows up; "MineSense" is its player detection trigger.</summary>
    private static void Mine(BaseLevelChunk chunk, float x, GameObject explosion)
    {
        GameObject mine = Thing("Mine", chunk, x);
        GameObject sense = Make.Go("MineSense", mine);
        Make.Box(sense, 6f, 6f, 4f);
        mine.AddComponent<EnemyInfo>();
        Make.Add<Mine>(mine, "m_playerDetectionTrigger", sense.AddComponent<EventTrigger>(), "m_mineModel", Make.Go("MineModel", mine),
            "m_explosionFXPrefab", explosion);
    }
}

/// <summary>
/// The screen's part for what `show` can't read off a widget: Jack's place on screen as a label "Jack: x, y",
/// and the breath bar's fill as a label "Breath: NN%" on the bar (shown while the bar is).
/// </summary>
public class HostRiverScreen : MonoBehaviour
{
    private UILabel m_jackLabel, m_breathLabel;
    private UIPanel m_breathClip;
    private float m_breathFull;

    private void Start()
    {
        GameHUD hud = (GameHUD)FindObjectOfType(typeof(GameHUD));
        PercentageBar bar = (PercentageBar)Make.Get(hud, "m_breathPercentageBar");
        m_breathClip = (UIPanel)Make.Get(bar, "m_fillClipPanel");
        m_breathFull = ((Vector2)Make.Get(bar, "m_maxClipPanelSize")).x;
        m_breathLabel = Make.Label("Breath", bar.gameObject);
        m_jackLabel = Make.Label("Jack", (GameObject)Make.Get(hud, "m_HUDRoot"));
    }

    private void LateUpdate()
    {
        BasePlayerCharacter jack = (BasePlayerCharacter)FindObjectOfType(typeof(BasePlayerCharacter));
        if (jack != null)
            m_jackLabel.text = jack.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " +
                jack.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture);
        m_breathLabel.text = Mathf.RoundToInt(100f * m_breathClip.clipRange.z / m_breathFull) + "%";
    }
}
