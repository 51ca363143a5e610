// The JungleScene's own part: the vines, enemies, coin sets and flag JungleChunk loads, the chunked levels, the swinging
// Jack, the helicopter with its rope ladder and blades, the water, the hippo and the camera that follows the vines.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class JungleScene
{
    // Jack waits at the height of the vines' third links (the vines hang from y 12.5, a link every 1.2 below).
    private static readonly Vector3 kSpawnPoint = new Vector3(-4f, 8.9f, -1.5f);
    private const float kLinkSpacing = 1.2f;

    private static GameObject s_helicopter, s_hippo;

    /// <summary>Registers this area's Resources; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
        EngineHost.RegisterResource("JungleObjects/Vine", Vine("Vine", 6));
        EngineHost.RegisterResource("JungleObjects/VineShort", Vine("VineShort", 5));
        EngineHost.RegisterResource("JungleObjects/VineLong", Vine("VineLong", 8));
        EngineHost.RegisterResource("Flag", Make.Go("Flag"));

        GameObject ant = Enemy<Ant>("Ant");
        ant.tag = "Critter";
        Rigidbody antBody = ant.AddComponent<Rigidbody>();
        antBody.isKinematic = true;
        antBody.useGravity = false;
        Make.Set(ant.GetComponent<Ant>(), "model", Make.Go("Model", ant));
        EngineHost.RegisterResource("Enemies/Ant", ant);
        EngineHost.RegisterResource("Enemies/Mosquito", Enemy<Mosquito>("Mosquito"));
        EngineHost.RegisterResource("Enemies/Spider", Enemy<Spider>("Spider"));
        GameObject gorilla = Enemy<Gorilla>("Gorilla");
        Make.Set(gorilla.GetComponent<Gorilla>(), "m_animation", gorilla.AddComponent<Animation>());
        EngineHost.RegisterResource("Enemies/Gorilla", gorilla);
        GameObject piranha = Enemy<PiranhaJungle>("Piranha");
        Material mouthClose = new Material(Shader.Find("Diffuse"));
        MeshRenderer piranhaRenderer = piranha.AddComponent<MeshRenderer>();
        piranhaRenderer.material = mouthClose;
        Make.Set(piranha.GetComponent<PiranhaJungle>(), "mouthClose", mouthClose);
        Make.Set(piranha.GetComponent<PiranhaJungle>(), "mouthOpen", new Material(mouthClose));
        Make.Set(piranha.GetComponent<PiranhaJungle>(), "piranhaRenderer", piranhaRenderer);
        EngineHost.RegisterResource("Enemies/Piranha", piranha);

        // The hippo that carries Jack over the water (HippoActivator); nothing in the scripts tells of another kind of
        // hippo, so "Enemies/Hippo" is the same animal.
        s_hippo = Make.Go("Hippo");
        Make.Box(s_hippo, 3f, 1f, 2f);
        Make.Add<HippoJungle>(s_hippo, "hippoAnimation", s_hippo.AddComponent<Animation>());
        EngineHost.RegisterResource("Enemies/Hippo", s_hippo);

        // The coin sets: climb sets run down the vine, jump sets arc over the gap, swing sets follow the swing.
        string[] sets = { "LongClimb", "LongJumpHigh", "LongJumpLow", "LongSwing", "MediumClimb", "MediumJumpHigh", "MediumJumpLow",
            "MediumSwing", "ShortClimb", "ShortJumpHigh", "ShortSwing" };
        foreach (string set in sets)
            EngineHost.RegisterResource("CoinSets/CoinSet" + set + "01", CoinSet(set));

        GameObject magnetField = Make.Go("CoinMagnetField");
        Make.Box(magnetField, 6f, 6f, 6f);
        magnetField.AddComponent<MagneticCoinField>();
        foreach (string key in new[] { "Jack", "JackJungle_V2", "JackJungle_V3" })
            EngineHost.RegisterResource(key, Jack(key, magnetField));

        // Arrives on the last vine; its rope ladder ("End") ends the level, its blades take all the health.
        s_helicopter = Make.Go("Helicopter");
        s_helicopter.AddComponent<AudioSource>();
        Animation heliAnimation = s_helicopter.AddComponent<Animation>();
        AnimationClip enter = new AnimationClip();
        enter.length = 2f;
        heliAnimation.AddClip(enter, "Enter");
        GameObject ladder = Make.Go("End", s_helicopter, 0f, 0f, 6f);
        ladder.tag = "RopeLadder";
        Make.Box(ladder, 1f, 1f, 6f);
        Make.Box(Make.Go("Blades", s_helicopter, 0f, 0f, -1f), 8f, 8f, 1f).gameObject.AddComponent<JungleHeliDeadliness>();

        // Chunks of two vines each; the level makes every other chunk, from the first, a checkpoint chunk.
        GameObject start = Chunk("JungleChunkStart",
            Segment(JungleChunk.VineLength.Medium, JungleChunk.VineSpeed.VerySlow, 0f, JungleChunk.CoinSet.MediumSwing),
            Segment(JungleChunk.VineLength.Short, JungleChunk.VineSpeed.Slow, 0f, JungleChunk.CoinSet.ShortClimb,
                Foe(JungleChunk.EnemyType.Mosquito, 0, 2f, -2f)));
        GameObject middle = Chunk("JungleChunkMiddle",
            Segment(JungleChunk.VineLength.Long, JungleChunk.VineSpeed.Slow, 0f, JungleChunk.CoinSet.LongJumpHigh,
                Foe(JungleChunk.EnemyType.Ant, 2, 0f, 0f)),
            Segment(JungleChunk.VineLength.Medium, JungleChunk.VineSpeed.Medium, 0f, JungleChunk.CoinSet.None,
                Foe(JungleChunk.EnemyType.Spider, 0, 0f, 0f), Foe(JungleChunk.EnemyType.Piranha, 0, 5f, 0f)));
        GameObject end = Chunk("JungleChunkEnd",
            Segment(JungleChunk.VineLength.Medium, JungleChunk.VineSpeed.Medium, 0f, JungleChunk.CoinSet.MediumJumpLow,
                Foe(JungleChunk.EnemyType.Gorilla, 0, 0f, 0f)),
            Segment(JungleChunk.VineLength.Long, JungleChunk.VineSpeed.Slow, 0f, JungleChunk.CoinSet.LongSwing));
        EngineHost.RegisterResource("LevelPrefabs/jl01", Level("jl01", start, middle, end));
        EngineHost.RegisterResource("LevelPrefabs/jl02", Level("jl02", start, middle, middle, end));
    }

    /// <summary>Adds this area's game manager to the given object, with the area's own objects in the scene; LevelScene sets the shared fields.</summary>
    public static BaseGameManager BuildScene(GameObject managerObject, Camera mainCamera)
    {
        mainCamera.transform.position = new Vector3(kSpawnPoint.x + 6f, 6f, -20f);
        mainCamera.gameObject.AddComponent<CameraController>();

        // The river under the vines: its surface is at y -1 (where the piranhas and flags sit).
        GameObject water = Make.Go("Water", null, 100f, -3f, -1.5f);
        Make.Box(water, 400f, 4f, 10f);
        Make.Add<JungleWater>(water, "m_splashPrefab", Make.Go("Splash", water));
        water.AddComponent<JungleWaterDeath>();
        GameObject hippoDismiss = Make.Go("HippoDismiss");
        Make.Box(hippoDismiss, 1f, 20f, 10f);
        hippoDismiss.AddComponent<HippoDismissTrigger>();

        Make.Go("JungleScreen").AddComponent<HostJungleScreen>();
        return Make.Add<JungleGameManager>(managerObject, "m_helicopterPrefab", s_helicopter, "m_hippoPrefab", s_hippo,
            "m_hippoDismissTrigger", hippoDismiss, "m_helicopterSuccessfulLandAudio", Make.Go("HeliLand", managerObject).AddComponent<AudioSource>(),
            "m_originalSpawnPoint", kSpawnPoint);
    }

    /// <summary>A vine: the root (link 0) swings; links "Link01"... hang each under the one before; from the third link
    /// down each carries a grab trigger (tag "Vine"), so the first trigger found on the vine is link 3's.</summary>
    private static GameObject Vine(string name, int size)
    {
        GameObject root = Make.Go(name);
        Make.Add<Vine>(root, "size", size);
        GameObject link = root;
        for (int i = 0; i < size; i++)
        {
            Make.Add<VineLink>(link, "linkNum", i);
            if (i >= 3)
            {
                GameObject grab = Make.Go("Grab", link);
                grab.tag = "Vine";
                Make.Box(grab, 1f, kLinkSpacing, 2f);
            }
            if (i + 1 < size)
                link = Make.Go("Link0" + (i + 1), link, 0f, -kLinkSpacing);
        }
        return root;
    }

    private static GameObject Enemy<T>(string name) where T : BaseJungleEnemy
    {
        GameObject enemy = Make.Go(name);
        Make.Box(enemy);
        enemy.AddComponent<EnemyInfo>();
        enemy.AddComponent<T>();
        return enemy;
    }

    private static GameObject CoinSet(string set)
    {
        GameObject root = Make.Go("CoinSet" + set);
        for (int i = 0; i < 3; i++)
        {
            float x = set.Contains("Climb") ? 0f : 2f * i - 2f;
            float y = set.Contains("Climb") ? 9f - 1.5f * i : (set.Contains("Low") ? 6f : set.Contains("Swing") ? 5f : 9f) + (i == 1 ? 1f : 0f);
            GameObject coin = Make.Go("Coin", root, x, y);
            Make.Box(coin);
            coin.tag = "Coin";
            Material single = new Material(Shader.Find("Diffuse"));
            MeshRenderer renderer = coin.AddComponent<MeshRenderer>();
            renderer.material = single;
            Make.Add<Coin>(coin, "coinSingle", single, "coinDouble", new Material(single), "coinMeshRenderer", renderer);
        }
        return root;
    }

    /// <summary>The swinging Jack: his body's collider and rigidbody (no gravity until he jumps), his hands (the grabber),
    /// model, helmets and power-up effects.</summary>
    private static GameObject Jack(string key, GameObject magnetField)
    {
        GameObject jack = Make.Go(key);
        Make.Box(jack, 1f, 2f, 1f);
        jack.AddComponent<Rigidbody>().useGravity = false;
        Make.Box(Make.Go("Grabber", jack, 0f, 1f), 1f, 1f, 2f).gameObject.AddComponent<JungleCharacterGrabber>();
        jack.AddComponent<HostJungleHands>();
        Make.Character<JungleCharacter>(jack, magnetField,
            "m_vineHangOffset", new Vector3(0f, -1f, 0f));
        return jack;
    }

    private static JungleChunk.Enemy Foe(JungleChunk.EnemyType type, int link, float x, float y)
    {
        JungleChunk.Enemy enemy = new JungleChunk.Enemy();
        enemy.enemyType = type;
        enemy.attachedLink = link;
        enemy.xOffset = x;
        enemy.yOffset = y;
        return enemy;
    }

    private static JungleChunk.Segment Segment(JungleChunk.VineLength length, JungleChunk.VineSpeed speed, float xOffset,
        JungleChunk.CoinSet coins, params JungleChunk.Enemy[] enemies)
    {
        JungleChunk.Segment segment = new JungleChunk.Segment();
        segment.segmentVine = new JungleChunk.SegmentVine();
        segment.segmentVine.vineLength = length;
        segment.segmentVine.vineSpeed = speed;
        segment.segmentVine.xOffset = xOffset;
        segment.enemies = enemies;
        segment.coinSet = coins;
        return segment;
    }

    private static GameObject Chunk(string name, params JungleChunk.Segment[] segments)
    {
        GameObject chunk = Make.Go(name);
        Make.Add<JungleChunk>(chunk, "segments", segments);
        return chunk;
    }

    private static GameObject Level(string key, params GameObject[] chunks)
    {
        GameObject level = Make.Go(key);
        Make.Add<JungleLevel>(level, "jungleChunks", chunks);
        return level;
    }
}

/// <summary>The physics' part for Jack's hands: `touch` hands over his body's collider, but vines and the rope ladder
/// are met by his grabber, so those contacts go on to it.</summary>
public class HostJungleHands : MonoBehaviour
{
    /// <summary>What meets that trigger: the grabber's collider for a vine or the rope ladder, else Jack's own.</summary>
    public Collider Meeting(Collider other)
    {
        return other.tag == "Vine" || other.tag == "RopeLadder" ? transform.Find("Grabber").collider : collider;
    }

    private void OnTriggerEnter(Collider other)
    {
        Collider meeting = Meeting(other);
        if (meeting != collider)
            meeting.SendMessage("OnTriggerEnter", other);
    }
}

/// <summary>
/// The scene file's names and the screen's part: once the level is built, names the vines "Vine1"... from left to right
/// (the link-3 grab trigger of a checkpoint vine is also "Checkpoint", "Checkpoint2"..., that of the last vine "LastVine"),
/// the coins "Coin", "Coin2"..., the enemies "Enemy", "Enemy2"... and the hippo "Hippo"; shows where Jack is as a label
/// "Jack" and the helicopter's arrival as a label "Helicopter".
/// </summary>
public class HostJungleScreen : MonoBehaviour
{
    private UILabel m_jackLabel, m_helicopterLabel;

    private void Start()
    {
        Vine[] vines = Sorted<Vine>();
        int checkpoints = 0;
        for (int i = 0; i < vines.Length; i++)
        {
            vines[i].name = "Vine" + (i + 1);
            Transform grab = vines[i].vineLinks[3].transform.Find("Grab");
            if (vines[i].isCheckpoint)
                grab.name = Numbered("Checkpoint", ++checkpoints);
            else if (vines[i].isLastVine)
                grab.name = "LastVine";
        }
        Name(Sorted<Coin>(), "Coin");
        Name(Sorted<EnemyInfo>(), "Enemy");
        GameObject hudRoot = (GameObject)Make.Get(FindObjectOfType(typeof(GameHUD)), "m_HUDRoot");
        m_jackLabel = Make.Label("Jack", hudRoot);
        m_helicopterLabel = Make.Label("Helicopter", hudRoot);
    }

    private static string Numbered(string name, int n)
    {
        return n == 1 ? name : name + n;
    }

    private static T[] Sorted<T>() where T : Component
    {
        List<T> found = new List<T>();
        foreach (UnityEngine.Object o in FindObjectsOfType(typeof(T)))
            found.Add((T)o);
        found.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
        return found.ToArray();
    }

    private static void Name<T>(T[] components, string name) where T : Component
    {
        for (int i = 0; i < components.Length; i++)
            components[i].name = Numbered(name, i + 1);
    }

    private void LateUpdate()
    {
        HippoJungle hippo = (HippoJungle)FindObjectOfType(typeof(HippoJungle));
        if (hippo != null)
            hippo.name = "Hippo";
        JungleGameManager manager = (JungleGameManager)FindObjectOfType(typeof(JungleGameManager));
        GameObject helicopter = manager != null ? (GameObject)Make.Get(manager, "m_helicopter") : null;
        m_helicopterLabel.text = helicopter != null && helicopter.activeSelf ? "here" : "away";
        JungleCharacter jack = manager != null ? manager.Character : null;
        if (jack == null)
            return;
        Transform parent = jack.transform.parent;
        VineLink link = parent != null ? parent.GetComponent<VineLink>() : null;
        Vector3 p = jack.transform.position;
        if (link != null)
            m_jackLabel.text = "on " + link.transform.root.name + " link " + link.linkNum;
        else if (parent != null)
            m_jackLabel.text = "on the rope ladder";
        else
            m_jackLabel.text = (jack.isInFlight ? "in flight at " : "at ") + p.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " +
                p.y.ToString("0.0", CultureInfo.InvariantCulture);
    }
}
