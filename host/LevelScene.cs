// The part the three level scenes share: HUD and its panels, stores, power-ups, tutorials, input and camera; the area's own part comes from its *Scene class.
using UnityEngine;

/// <summary>
/// Builds the parts that every area's level scene shares. RegisterResources fills the static prefab
/// fields, and Build reads them later, so RegisterResources has to run first.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Used as the area list for the power-ups that every area sells. Breath is sold only in River
    /// and Hippo only in Jungle, so those two are passed single areas instead.
    /// </summary>
    private static readonly LevelArea[] kAllAreas = { LevelArea.Mountain, LevelArea.River, LevelArea.Jungle };
    /// <summary>
    /// Panel puts every panel at this point, 2000 units above the anchor. The same vector goes to
    /// MenuTransitionController as m_panelHoldingPosition, with Vector3.zero as the active
    /// position, so the two uses must stay equal.
    /// </summary>
    private static readonly Vector3 kPanelHolding = new Vector3(0f, 2000f, 0f);

    // Prefabs (assets) every level scene points at; made again by each RegisterResources.
    private static GameObject s_storePanel, s_storeButton, s_inventoryButton, s_checkpointIcon, s_tutorialScreen;
    /// <summary>
    /// If Build ran before RegisterResources, these would still be null and the HUD and tutorial
    /// wiring would throw. This s_hippo is the hippo power-up's activator, a separate field from
    /// JungleScene's hippo prefab.
    /// </summary>
    private static GameObject s_invincibility, s_magnet, s_doubler, s_freeze, s_health, s_fullHealth, s_timeReduce, s_breath, s_hippo;

    /// <summary>Makes the prefabs the level scenes point at; called inside EngineHost.Assets(). Nothing here is loaded by path.</summary>
    public static void RegisterResources()
    {
        // Each activator is a bare object named after its component type, for example
        // "InvincibilityActivator". Products, and the interactive tutorial's reward, point at
        // these objects.
        s_invincibility = Activator<InvincibilityActivator>();
        s_magnet = Activator<CoinMagnetActivator>();
        s_doubler = Activator<CoinDoubleActivator>();
        s_freeze = Activator<FreezeBombActivator>();
        s_health = Activator<RegenHealthActivator>();
        s_fullHealth = Activator<RegenHealthFullActivator>();
        s_timeReduce = Activator<TimeReduceActivator>();
        s_breath = Activator<BreathPowerActivator>();
        s_hippo = Activator<HippoActivator>();

        // One button per power-up, in the power-up menu (buy) and in the HUD's inventory (use).
        s_storeButton = Make.Go("PowerUpProductButton");
        // The store button has no product of its own. PowerUpStorePanel gets it as
        // m_productButtonPrefab and fills in the product at run time.
        Make.Box(s_storeButton);
        s_storeButton.AddComponent<UIButton>();
        Make.Add<PowerUpStoreProductButton>(s_storeButton, "m_costLabel", Make.Label("Cost", s_storeButton));
        // The "Buy" and "cost" values are what HostProductName.Start later puts in front of the
        // product name and after it.
        Make.Add<HostProductName>(s_storeButton, "m_verb", "Buy", "m_labelRole", "cost");
        s_inventoryButton = Make.Go("PowerUpInventoryButton");
        Make.Box(s_inventoryButton);
        UIButton uiButton = s_inventoryButton.AddComponent<UIButton>();
        // The UIButton is handed over as well, so PowerUpInventoryButton can reach it through
        // m_uiButtonScript.
        Make.Add<PowerUpInventoryButton>(s_inventoryButton, "m_powerUpCountLabel", Make.Label("Count", s_inventoryButton), "m_uiButtonScript", uiButton);
        Make.Add<HostProductName>(s_inventoryButton, "m_verb", "Use", "m_labelRole", "owned");

        // The sprite is made with no parent because it serves as a prefab: LevelProgressBar
        // receives it as m_checkpointIconPrefab.
        s_checkpointIcon = Make.Sprite("CheckpointIcon", null, "HUD_checkpoint").gameObject;
        s_tutorialScreen = Make.Go("InteractiveTutorialScreen");
        Make.Label("TutorialStep", s_tutorialScreen, "Tap the glowing button to get your reward!");
        // Only the action button is wired into the screen. The step label is plain text that
        // nothing keeps a reference to.
        Make.Add<InteractiveTutorialScreen>(s_tutorialScreen, "m_correctActionButton", Make.Button("TutorialAction", s_tutorialScreen));

        // StorePanel uses none of the fields set above, so its place in the order does not matter.
        s_storePanel = StorePanel();
    }

    /// <summary>
    /// Builds one level scene. The area's BuildScene adds the game manager to managerObject and
    /// returns it, and the shared fields are set on that manager afterwards.
    /// </summary>
    public static void Build(LevelArea area)
    {
        Camera camera = Make.Go("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        GameObject managerObject = Make.Go("GameManager");
        BaseGameManager manager;
        // Mountain and River get their own scene builders. The default branch catches Jungle and
        // also any other LevelArea value.
        switch (area)
        {
            case LevelArea.Mountain: manager = MountainScene.BuildScene(managerObject, camera); break;
            case LevelArea.River: manager = RiverScene.BuildScene(managerObject, camera); break;
            default: manager = JungleScene.BuildScene(managerObject, camera); break;
        }

        GameObject music = Make.Go("Music", managerObject);
        MusicPlayer musicPlayer = Make.Add<MusicPlayer>(music, "m_songBody", Make.Go("SongBody", music).AddComponent<AudioSource>());
        // BuildHUD reads the static prefabs, so this is the point where a missing
        // RegisterResources call would show up.
        Make.Set(manager, "m_gameHUD", BuildHUD());
        Make.Set(manager, "m_musicPlayer", musicPlayer);
        Make.Set(manager, "m_criticalLifeAudioSource", Make.Go("CriticalLifeBeep", managerObject).AddComponent<AudioSource>());
        Make.Set(manager, "m_deathAudioSource", Make.Go("DeathSound", managerObject).AddComponent<AudioSource>());
        // The manager gets a one-element array holding a single empty clip, so there is always
        // exactly one checkpoint clip.
        Make.Set(manager, "m_checkpointAudioClips", new[] { new AudioClip() });

        // These objects are not referenced here; they are simply present in the scene.
        Make.Go("AchievementProgress").AddComponent<AchievementProgressThisLevel>();
        GameObject input = Make.Go("Input");
        input.AddComponent<InputManager>();
        input.AddComponent<InputControllerManager>();

        // The tutorial triggers: a text pop-up, an image, and the interactive tutorial that grants invincibility once.
        Make.Add<TutorialTrigger>(Trigger("TextTutorial", 6f), "m_tutorialText", "Grab the coins and get to the end, boy! Faster is better.");
        // The three tutorial triggers sit along x at 6, 12 and 18. The image trigger shows a blank
        // 512 by 256 texture.
        Make.Add<TutorialImageTrigger>(Trigger("ImageTutorial", 12f), "m_image", new Texture2D(512, 256));
        // Since InvincibilityActivator is added through Activator<T>, which requires
        // BasePowerUpActivator, GetComponent<BasePowerUpActivator> returns it as the reward.
        Make.Add<InteractiveTutorialTrigger>(Trigger("PowerUpTutorial", 18f), "m_uiPrefabs", new[] { s_tutorialScreen.GetComponent<InteractiveTutorialScreen>() },
            "m_successActivator", s_invincibility.GetComponent<BasePowerUpActivator>());
    }

    /// <summary>
    /// A trigger is a box 1 wide, 4 high and 4 deep, with no parent, placed at (x, 0, 0).
    /// </summary>
    private static GameObject Trigger(string name, float x)
    {
        GameObject trigger = Make.Go(name, null, x, 0f, 0f);
        Make.Box(trigger, 1f, 4f, 4f);
        return trigger;
    }

    /// <summary>
    /// The component type's name becomes the object name, so each activator type gives exactly one
    /// uniquely named object.
    /// </summary>
    private static GameObject Activator<T>() where T : BasePowerUpActivator
    {
        GameObject go = Make.Go(typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// The sprite name is the product name with its spaces removed: "Coin Magnet" becomes
    /// "PowerUp_CoinMagnet" and "Full Health" becomes "PowerUp_FullHealth".
    /// </summary>
    private static PowerUpProduct Product(string name, int cost, string description, GameObject activator, params LevelArea[] areas)
    {
        PowerUpProduct product = new PowerUpProduct();
        product.name = name;
        product.coinCost = cost;
        product.description = description;
        product.spriteName = "PowerUp_" + name.Replace(" ", "");
        product.powerActivatePrefab = activator;
        // Because areas is a params array, kAllAreas is passed through as the array itself. A
        // single value such as LevelArea.River is wrapped in a new one-element array.
        product.availableAreas = areas;
        return product;
    }

    /// <summary>GameHUD under a UI root: the HUD itself, the panels its MenuTransitionController slides, and the results screen.</summary>
    private static GameHUD BuildHUD()
    {
        GameObject uiRoot = Make.Go("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject hudObject = Make.Go("HUD", uiRoot);
        // The HUD object carries MenuTransitionController, and GameHUD is added to this same
        // object at the end.
        Make.Add<MenuTransitionController>(hudObject, "m_panelHoldingPosition", kPanelHolding, "m_panelActivePosition", Vector3.zero);

        // The store and the inventory share one set of products.
        PowerUpProductSerializer products = Make.Add<PowerUpProductSerializer>(Make.Go("PowerUpProducts"), "m_products", new[] {
            Product("Invincibility", 40, "Nothing can hurt you for 7 seconds.", s_invincibility, kAllAreas),
            Product("Coin Magnet", 25, "Pulls the coins to you for 10 seconds.", s_magnet, kAllAreas),
            Product("Coin Doubler", 30, "Every coin counts twice for 10 seconds.", s_doubler, kAllAreas),
            Product("Freeze Bomb", 30, "Freezes the enemies for 5 seconds.", s_freeze, kAllAreas),
            Product("Health", 10, "Gives back one health point.", s_health, kAllAreas),
            Product("Full Health", 30, "Fills your health up.", s_fullHealth, kAllAreas),
            Product("Time Reduce", 20, "Takes 5 seconds off your time.", s_timeReduce, kAllAreas),
            Product("Breath", 20, "No need for air for 10 seconds.", s_breath, LevelArea.River),
            Product("Hippo", 40, "A hippo carries you over the water.", s_hippo, LevelArea.Jungle) });

        // The HUD during play.
        GameObject hudRoot = Make.Go("HUDRoot", hudObject);
        // The label starts at "00:00". It is passed to GameHUD as m_timeLabel, separately from the
        // Timer component.
        UILabel timerLabel = Make.Label("TimerLabel", hudRoot, "00:00");
        Timer timer = Make.Go("Timer", hudRoot).AddComponent<Timer>();
        UILabel reminder = Make.Label("PowerUpReminder", hudRoot);
        GameObject checkpointLabel = Make.Label("CheckpointReached", hudRoot, "Checkpoint reached!").gameObject;
        PercentageBar breathBar = Bar("BreathBar", hudRoot);
        // The breath bar starts hidden, so it is absent until something turns it on.
        breathBar.gameObject.SetActive(false);
        GameObject progress = Make.Go("LevelProgress", hudRoot);
        GameObject line = Make.Go("ProgressLine", progress);
        // The progress line is scaled to 600 by 8. LevelProgressBar gets its transform along with
        // the player, helicopter and checkpoint icons.
        line.transform.localScale = new Vector3(600f, 8f, 1f);
        Make.Add<LevelProgressBar>(progress, "m_playerIcon", Make.Sprite("PlayerIcon", progress).transform,
            "m_helicopterIcon", Make.Sprite("HelicopterIcon", progress).transform, "m_checkpointIconPrefab", s_checkpointIcon, "m_progressLine", line.transform);
        GameObject inventory = Make.Go("PowerUpInventory", hudRoot);
        // Inventory buttons go into a grid 100 wide per cell, which starts at (-350, -300) under
        // the inventory.
        UIGrid grid = Make.Go("Grid", inventory, -350f, -300f).AddComponent<UIGrid>();
        grid.cellWidth = 100f;
        // The inventory receives the same serializer as the store panel, so both read one product
        // list.
        Make.Add<PowerUpInventory>(inventory, "m_powerUpSerializer", products,
            "m_powerUpInventoryButtonPrefab", s_inventoryButton.GetComponent<PowerUpInventoryButton>(), "m_buttonGrid", grid);

        // The panels, waiting off screen.
        GameObject anchor = Make.Go("PanelAnchor", hudObject);
        // Every panel below is created at the holding position through Panel and is handed to
        // GameHUD or kept as a child of the anchor.
        GameObject powerUpMenu = Panel("PowerUpMenu", anchor);
        Make.Label("PowerUpMenuTitle", powerUpMenu, "Power Ups");
        GameObject powerUpList = Make.Go("PowerUpList", powerUpMenu, -450f);
        Make.Box(powerUpList);
        // The list starts with no manual items and spacing of (120, 60); PowerUpStorePanel fills
        // it from the products.
        ScrollList scrollList = Make.Add<ScrollList>(powerUpList, "m_manualScrollListItems", new ScrollListItem[0], "m_spacing", new Vector2(120f, 60f));
        Make.Add<PowerUpStorePanel>(powerUpMenu, "m_productSerializer", products, "m_productButtonPrefab", s_storeButton,
            "m_scrollList", scrollList, "m_buyFX", Make.Label("Bought", powerUpMenu, "+1").gameObject);
        // The "Go" button is a MenuBackButton, just like the close buttons on the other panels.
        Make.Button<MenuBackButton>("Go", powerUpMenu);

        GameObject pausePanel = Panel("PausePanel", anchor);
        Make.Label("PauseTitle", pausePanel, "Paused");
        Make.Button<MenuBackButton>("Resume", pausePanel);

        GameObject failPanel = Panel("FailPanel", anchor);
        // Both checkpoint texts live on the fail panel. GameHUD receives them as
        // m_checkpointAvailableText and m_checkpointNotAvailableText.
        GameObject available = Make.Label("CheckpointAvailable", failPanel, "Continue from the checkpoint for 25 coins?").gameObject;
        GameObject notAvailable = Make.Label("NoCheckpoint", failPanel, "No checkpoint reached yet.").gameObject;

        GameObject tutorialPanel = Panel("TutorialPopUp", anchor);
        TutorialPopUp tutorialPopUp = Make.Add<TutorialPopUp>(tutorialPanel, "m_textLabel", Make.Label("TutorialText", tutorialPanel));
        Make.Button<MenuBackButton>("CloseTutorial", tutorialPanel);

        GameObject imagePanel = Panel("ImagePanel", anchor);
        GameObject image = Make.Go("TutorialImage", imagePanel);
        // The image is a flat object 400 by 200. Its Unlit/Texture material's renderer is passed
        // to GameHUD as m_imageRenderer.
        image.transform.localScale = new Vector3(400f, 1f, 200f);
        MeshRenderer imageRenderer = image.AddComponent<MeshRenderer>();
        imageRenderer.material = new Material(Shader.Find("Unlit/Texture"));
        Make.Button<MenuBackButton>("CloseImage", imagePanel);

        GameObject blankPanel = Panel("BlankPanel", anchor);
        // The blank panel's back button is passed on by itself as m_blankPanelBackButton.
        GameObject blankBack = Make.Button<MenuBackButton>("CloseBlank", blankPanel).gameObject;
        ResultsScreen3D results = BuildResults(hudObject);

        // GameHUD is added last because it takes references to everything built above. Several
        // separate buttons share the name "Store", one on each of the pause, power-up, fail and
        // results panels.
        return Make.Add<GameHUD>(hudObject,
            "m_HUDRoot", hudRoot,
            "m_coinLabel", Make.Label("Coins", hudRoot, "000"),
            "m_timeLabel", timerLabel,
            "m_breathPercentageBar", breathBar,
            "m_healthTextLabel", Make.Label("Health", hudRoot),
            "m_healthPercentageBar", Bar("HealthBar", hudRoot),
            "m_powerUpsButton", Make.Button("PowerUps", hudRoot),
            "m_pauseButton", Make.Button("Pause", hudRoot),
            "m_timer", timer,
            "m_levelProgressBar", progress.GetComponent<LevelProgressBar>(),
            "m_powerUpsReminderLabel", reminder,
            "m_optionsRealMoneyStoreButton", Make.Button("Store", pausePanel),
            "m_mainMenuButton", Make.Button("MainMenu", pausePanel),
            "m_pauseRestartButton", Make.Button("Restart", pausePanel),
            "m_pauseMenuPanel", pausePanel,
            "m_powersRealMoneyStoreButton", Make.Button("Store", powerUpMenu),
            "m_panelFail", failPanel,
            "m_respawnButton", Make.Button("Respawn", failPanel),
            "m_failRestartButton", Make.Button("Restart", failPanel),
            "m_failureMessageLabel", Make.Label("FailureMessage", failPanel),
            "m_sargeMessageGameObj", Make.Label("SargeMessage", failPanel, "Get back in there, boy!").gameObject,
            "m_failureRealMoneyStoreButton", Make.Button("Store", failPanel),
            "m_checkpointAvailableText", available,
            "m_checkpointNotAvailableText", notAvailable,
            "m_resultsScreen3D", results,
            "m_resultsScreen3DRoot", results.gameObject,
            "m_powerUpMenuPanel", powerUpMenu,
            "m_labelCheckpoint", checkpointLabel,
            "m_tutorialPopUp", tutorialPopUp,
            "m_panelAnchor", anchor,
            "m_storePanelPrefab", s_storePanel,
            "m_imagePanel", imagePanel,
            "m_imageRenderer", imageRenderer,
            "m_blankPrefabPanel", blankPanel,
            "m_blankPanelBackButton", blankBack);
    }

    private static GameObject Panel(string name, GameObject anchor)
    {
        // The panel is placed at kPanelHolding relative to the anchor, its parent, as a local
        // position.
        return Make.Go(name, anchor, kPanelHolding.x, kPanelHolding.y, kPanelHolding.z);
    }

    private static PercentageBar Bar(string name, GameObject parent)
    {
        GameObject bar = Make.Go(name, parent);
        UIPanel clip = bar.AddComponent<UIPanel>();
        // The clip range gives the bar a 200 by 20 clip area centred on it. PercentageBar gets the
        // clip panel together with the fill sprite made inside it.
        clip.clipRange = new Vector4(0f, 0f, 200f, 20f);
        return Make.Add<PercentageBar>(bar, "m_fillClipPanel", clip, "m_fillSprite", Make.Sprite(name + "Fill", bar, "HUD_barfill"));
    }

    /// <summary>The results screen: labels for the time, best time, coins and rank, the stars, and its buttons.</summary>
    private static ResultsScreen3D BuildResults(GameObject hudObject)
    {
        GameObject root = Make.Go("Results", hudObject);
        GameObject text = Make.Go("ResultsText", root);
        GameObject stars = Make.Go("Stars", root);
        // The stars group starts inactive and so does the improved label inside it, which leaves
        // both hidden until the results logic turns them on.
        stars.SetActive(false);
        GameObject improved = Make.Label("Improved", stars, "New best result!").gameObject;
        improved.SetActive(false);
        // Three star sprites are created, named "Star1" to "Star3", and each starts with the empty
        // star sprite.
        UISprite[] starIcons = new UISprite[3];
        for (int i = 0; i < starIcons.Length; i++)
            starIcons[i] = Make.Sprite("Star" + (i + 1), stars, "Menu_starempty");
        UIButtonDelegate bonus = Make.Button("Bonus", root);
        // The bonus button starts inactive.
        bonus.gameObject.SetActive(false);
        GameObject killedTitle = Make.Label("EnemiesKilledTitle", text, "Enemies punched").gameObject;
        // The rank icon and rank material arrays are passed empty, so the results screen receives
        // no rank models to show.
        return Make.Add<ResultsScreen3D>(root,
            "m_coinsLabel", Make.Label("ResultCoins", text),
            "m_timeLabel", Make.Label("ResultTime", text),
            "m_bestTimeLabel", Make.Label("BestTime", text),
            "m_rankNameLabel", Make.Label("RankName", text),
            "m_numEnemiesKilledLabel", Make.Label("EnemiesKilled", text),
            "m_numEnemiesKilledLabelLabelGameObject", killedTitle,
            "m_rankIconModels", new GameObject[0],
            "m_rankMaterials", new Material[0],
            "m_resultsTextParentObj", text,
            "m_storeButton", Make.Button("Store", root),
            "m_continueButton", Make.Button("Continue", root),
            "m_replayButton", Make.Button("Replay", root),
            "m_bonusButton", bonus,
            "m_starResultsParentObj", stars,
            "m_improvedResultObj", improved,
            "m_starResultsHealthLabel", Make.Label("Life", stars),
            "m_starIcons", starIcons);
    }

    /// <summary>The real-money store panel prefab: the four products the billing manager knows, their activators, and the free-coins button.</summary>
    private static GameObject StorePanel()
    {
        // The products array and the names array are parallel. Index i of m_productData is paired
        // with button i of m_correspondingButtons, so both lists must keep the same order and the
        // same length.
        GameObject panel = Make.Go("StorePanel");
        Make.Label("StoreTitle", panel, "Get More Coins");
        GameObject connecting = Make.Go("Connecting", panel);
        GameObject buttons = Make.Go("StoreButtons", panel);
        // Only the 1750-coin pack carries a nonzero discount (20). Only the remove-ads product is
        // not consumable.
        RealMoneyProduct[] products = {
            MoneyProduct("aa_coins0150", "150 Coins", 0.99f, 0f, true, CoinActivator(150)),
            MoneyProduct("aa_coins0500", "500 Coins", 2.99f, 0f, true, CoinActivator(500)),
            MoneyProduct("aa_coins1750", "1750 Coins", 7.99f, 20f, true, CoinActivator(1750)),
            MoneyProduct("aa_removeads", "Remove Ads", 1.99f, 0f, false, Make.Go("RemoveAdsActivator").AddComponent<RemoveAdsPurchaseActivator>()) };
        string[] names = { "Coins150", "Coins500", "Coins1750", "RemoveAds" };
        RealMoneyPurchaseButton[] productButtons = new RealMoneyPurchaseButton[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each button gets a name label and a price label made from its entry in names, for
            // example "Coins500 name" and "Coins500 price".
            productButtons[i] = Make.Button<RealMoneyPurchaseButton>(names[i], buttons);
            Make.Set(productButtons[i], "m_nameLabel", Make.Label(names[i] + " name", productButtons[i].gameObject));
            Make.Set(productButtons[i], "m_costLabel", Make.Label(names[i] + " price", productButtons[i].gameObject));
        }
        // The "Connecting..." label sits under the connecting object, which RealMoneyStore
        // receives separately from the button parent.
        Make.Add<RealMoneyStore>(panel, "m_connectingPreloader", connecting, "m_buttonParentObject", buttons,
            "m_preloaderStatusLabel", Make.Label("StoreStatus", connecting, "Connecting..."),
            "m_productData", products, "m_correspondingButtons", productButtons,
            "m_freeCoinsButton", Make.Button("FreeCoins", buttons));
        Make.Button<MenuBackButton>("CloseStore", panel);
        return panel;
    }

    private static BaseRealMoneyPurchaseActivator CoinActivator(int coins)
    {
        // The coin count goes into the object's name, giving names such as
        // "CoinPurchaseActivator150". The count is also set as m_numCoins.
        return Make.Add<CoinPurchaseActivator>(Make.Go("CoinPurchaseActivator" + coins), "m_numCoins", coins);
    }

    private static RealMoneyProduct MoneyProduct(string id, string name, float cost, float discount, bool consumable, BaseRealMoneyPurchaseActivator activator)
    {
        RealMoneyProduct product = new RealMoneyProduct();
        product.productIdentifier = id;
        product.name = name;
        product.realMoneyCost = cost;
        product.discount = discount;
        product.consumable = consumable;
        product.purchaseActivator = activator;
        return product;
    }
}

/// <summary>The screen's part for the power-up buttons the scripts fill in at run time: names the button after
/// its product ("Buy Full Health", "Use Full Health") and its label likewise ("Full Health cost", "Full Health owned"), so `click` and `show` tell them apart.</summary>
public class HostProductName : MonoBehaviour
{
    /// <summary>
    /// This is set when the prefab is built: "Buy" for store buttons and "Use" for inventory
    /// buttons.
    /// </summary>
    public string m_verb;
    /// <summary>
    /// This is set the same way: "cost" for store buttons and "owned" for inventory buttons.
    /// </summary>
    public string m_labelRole;

    /// <summary>
    /// The renaming happens in Start because the product is assigned only after the prefab has been
    /// instantiated.
    /// </summary>
    private void Start()
    {
        PowerUpInventoryButton use = GetComponent<PowerUpInventoryButton>();
        // The object is treated as an inventory button if it has one and reads m_powerUpProduct
        // from it; otherwise it reads m_productData from the store button.
        PowerUpProduct product = (PowerUpProduct)(use != null ? Make.Get(use, "m_powerUpProduct") : Make.Get(GetComponent<PowerUpStoreProductButton>(), "m_productData"));
        // If no product has been assigned, the object keeps its prefab name.
        if (product == null)
            return;
        gameObject.name = m_verb + " " + product.name;
        // The Cost label, or the Count label for an inventory button, is the only label that
        // either prefab adds. For example, "Full Health" becomes "Full Health cost" or "Full
        // Health owned".
        GetComponentInChildren<UILabel>().name = product.name + " " + m_labelRole;
    }
}
