// The "Menu" scene: title, level select, settings, gifts and more games, built from the project's own components.
// The title is a 3D group in world units (MainMenuController parks it 10 units up); the panels sit under the
// UI Root, in its virtual pixels (720 high), and slide between the holding position and the centre.
using UnityEngine;

public static class MenuScene
{
    private static readonly Vector3 kPanelHolding = new Vector3(1280f, 0f, 0f);
    private const float kRankPanelSpacing = 1280f;

    private static readonly string[] kRankPanelNames =
    {
        "Private", "Specialist", "Corporal", "Sergeant", "First Sergeant", "Command Sergeant", "Grand Master Sergeant"
    };

    private static GameObject s_unlockEffect;
    private static GameObject s_giftPane;
    private static GameObject s_moreGamesButton;

    /// <summary>Registers the Resources the menu loads; called inside EngineHost.Assets().</summary>
    public static void RegisterResources()
    {
        Notifications.RegisterResources();

        // Prefabs the menu's scripts instantiate (scene references to assets, not Resources paths).
        s_unlockEffect = Make.Go("Unlock Effect");
        Make.Sprite("Unlock Glow", s_unlockEffect, "Menu_UnLockFlash");

        s_giftPane = Make.Go("Gift");
        GameObject picture = Make.Go("Picture", s_giftPane, -100f);
        picture.AddComponent<UITexture>();
        UIButtonDelegate claim = Make.Button("Claim", s_giftPane);
        claim.transform.localPosition = new Vector3(100f, 0f, 0f);
        Make.Add<GiftPane>(s_giftPane,
            "profileImage", picture.AddComponent<GetFacebookProfileImage>(),
            "gifterName", Make.Label("Sender", s_giftPane),
            "giftButton", claim,
            "giftButtonSprite", claim.gameObject.AddComponent<UISprite>());

        s_moreGamesButton = Make.Go("Game");
        Make.Box(s_moreGamesButton);
        s_moreGamesButton.AddComponent<UIButton>();
        Make.Add<MoreGamesButton>(s_moreGamesButton, "m_nameLabel", Make.Label("Game", s_moreGamesButton));
    }

    public static void Build()
    {
        GameObject uiRoot = Make.Go("UI Root");
        uiRoot.AddComponent<UIRoot>().manualHeight = 720;
        uiRoot.transform.localScale = Vector3.one * (2f / 720f);

        GameObject coins = Make.Go("Coins Display", uiRoot, 560f, 320f);
        Make.Add<CoinsOwnedDisplay>(coins, "m_coinsLabel", Make.Label("Coins", coins));

        GameObject loading = Make.Go("Loading", uiRoot);
        Make.Label("Loading", loading, "Loading...");
        Make.Add<Preloader>(Make.Go("Preloader"), "m_preloaderPanel", loading);

        GameObject levelSelect = BuildLevelSelect(uiRoot);
        GameObject settings = BuildSettings(uiRoot);
        GameObject gifts = BuildGifts(uiRoot);
        GameObject moreGames = BuildMoreGames(uiRoot);

        Make.Add<MenuTransitionController>(uiRoot,
            "m_tweenDuration", 0.25f,
            "m_panelHoldingPosition", kPanelHolding,
            "m_panelActivePosition", Vector3.zero);

        // Created after level select, so LevelSelectMenu fills its ScrollList before this Start shows a rank.
        GameObject title = Make.Go("Title");
        Make.Label("Title", title, "Main Menu").transform.localPosition = new Vector3(0f, 0.6f, 0f);
        Make.Add<MainMenuController>(Make.Go("Main Menu"),
            "m_titleScreenRoot", title,
            "m_levelSelectPanel", levelSelect,
            "m_settingsPanel", settings,
            "m_giftPanel", gifts,
            "m_moreGamesPanel", moreGames,
            "m_playButton", TitleButton("Play", title, 0f, 0f),
            "m_achievementsButton", TitleButton("Achievements", title, -1.2f, -0.7f),
            "m_facebookButton", TitleButton("Facebook", title, -0.8f, -0.7f),
            "m_twitterButton", TitleButton("Twitter", title, -0.4f, -0.7f),
            "m_privacyButton", TitleButton("Privacy", title, 0f, -0.7f),
            "m_settingsButton", TitleButton("Settings", title, 0.4f, -0.7f),
            "m_giftButton", TitleButton("Gifts", title, 0.8f, -0.7f),
            "m_moreGamesButton", TitleButton("More Games", title, 1.2f, -0.7f));

        Make.Go("Ads").AddComponent<AdInitialize>();
        Make.Go("Input").AddComponent<InputManager>();
    }

    private static UIButtonDelegate TitleButton(string name, GameObject title, float x, float y)
    {
        UIButtonDelegate button = Make.Button(name, title);
        button.transform.localPosition = new Vector3(x, y, 0f);
        return button;
    }

    /// <summary>A panel under the UI Root, parked at the holding position, with a heading label.</summary>
    private static GameObject Panel(string name, GameObject uiRoot, string heading)
    {
        GameObject panel = Make.Go(name, uiRoot, kPanelHolding.x, kPanelHolding.y);
        Make.Label("Heading", panel, heading).transform.localPosition = new Vector3(0f, 300f, 0f);
        return panel;
    }

    private static T PanelButton<T>(string name, GameObject panel, float x, float y) where T : Component
    {
        T button = Make.Button<T>(name, panel);
        button.transform.localPosition = new Vector3(x, y, 0f);
        return button;
    }

    private static GameObject BuildLevelSelect(GameObject uiRoot)
    {
        GameObject panel = Panel("Level Select", uiRoot, "Level Select");
        panel.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 1280f, 720f);
        PanelButton<MenuBackButton>("Back", panel, -560f, 300f);

        GameObject list = Make.Go("Level List", panel);
        Make.Box(list);
        ScrollList scrollList = Make.Add<ScrollList>(list,
            "m_snap", true,
            "m_manualScrollListItems", new ScrollListItem[0],
            "m_spacing", new Vector2(kRankPanelSpacing, 400f));

        // One panel a group of three ranks, as the leaderboards and LevelSelectMenu's scrolling count them.
        ScrollListItem[] rankPanels = new ScrollListItem[kRankPanelNames.Length];
        for (int group = 0; group < rankPanels.Length; group++)
        {
            GameObject rankPanel = Make.Go("Ranks " + (group * 3 + 1) + "-" + (group * 3 + 3), list);
            UILabel rankLabel = Make.Label("Rank", rankPanel, kRankPanelNames[group]);
            rankLabel.transform.localPosition = new Vector3(0f, 230f, 0f);
            Make.Add<LevelSelectRankPanel>(rankPanel, "m_rankLabel", rankLabel);
            for (int row = 0; row < 3; row++)
            {
                for (int area = 0; area < 3; area++)
                    LevelButton(rankPanel, new LevelData((LevelArea)area, group * 3 + row + 1), -400f + 400f * area, 120f - 130f * row);
            }
            rankPanels[group] = Make.Add<ScrollListItem>(rankPanel, "m_isRecursive", true);
        }

        UIButtonDelegate multiplayer = Make.Button("Multiplayer", panel);
        Make.Add<LevelSelectMenu>(panel,
            "m_scrollList", scrollList,
            "m_rankPanels", rankPanels,
            "m_levelSelectedAudioSource", panel.AddComponent<AudioSource>(),
            "m_leaderboardButton", PanelButton<UIButtonDelegate>("Leaderboard", panel, 560f, -300f),
            "m_multiplayerButton", multiplayer,
            "m_multiplayerLevelSelectPanel", Make.Add<MultiplayerLevelSelectPanel>(Panel("Multiplayer Levels", uiRoot, "Multiplayer")));
        return panel;
    }

    /// <summary>"Mountain 1": its sprite reads "open" or "locked" (UIButtonSprite), three stars under "Stars".</summary>
    private static void LevelButton(GameObject rankPanel, LevelData levelData, float x, float y)
    {
        string name = levelData.levelArea + " " + levelData.rankNumber;
        GameObject button = Make.Go(name, rankPanel, x, y);
        Make.Box(button);
        UISprite sprite = button.AddComponent<UISprite>();
        Make.Add<UIButtonSprite>(button, "m_defaultSpriteName", "open", "m_disabledSpriteName", "locked", "m_targetSprite", sprite);
        GameObject stars = Make.Go("Stars", button, 0f, -40f);
        UISprite[] starSprites = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            starSprites[i] = Make.Sprite(name + " star " + (i + 1), stars, "Menu_starempty");
            starSprites[i].transform.localPosition = new Vector3(-40f + 40f * i, 0f, 0f);
        }
        Make.Add<LevelSelectButton>(button,
            "m_levelData", levelData,
            "m_unlockEffectsPrefab", s_unlockEffect,
            "m_starsParentObj", stars,
            "m_stars", starSprites);
    }

    private static GameObject BuildSettings(GameObject uiRoot)
    {
        GameObject panel = Panel("Settings Menu", uiRoot, "Settings");
        Make.Add<OptionsMenu>(panel,
            "m_soundToggleButton", Toggle("Sound", panel, 100f),
            "m_notificationToggleButton", Toggle("Notifications", panel, 0f),
            "m_restorePurchasesButton", PanelButton<UIButtonDelegate>("Restore", panel, 0f, -100f),
            "m_facebookLogoutButton", PanelButton<UIButtonDelegate>("Logout", panel, 0f, -200f),
            "m_doneButton", PanelButton<UIButtonDelegate>("Done", panel, 0f, -300f));
        return panel;
    }

    /// <summary>A toggle whose "NAME On" and "NAME Off" sprites read "lit" or "dim"; the scene starts it off.</summary>
    private static ToggleButton Toggle(string name, GameObject panel, float y)
    {
        GameObject go = Make.Go(name, panel, 0f, y);
        Make.Box(go);
        return Make.Add<ToggleButton>(go,
            "m_onSprite", Make.Sprite(name + " On", go, "dim"), "m_onActiveSpriteName", "lit", "m_onInactiveSpriteName", "dim",
            "m_offSprite", Make.Sprite(name + " Off", go, "lit"), "m_offActiveSpriteName", "lit", "m_offInactiveSpriteName", "dim");
    }

    private static GameObject BuildGifts(GameObject uiRoot)
    {
        GameObject timer = Panel("Gift Timer", uiRoot, "Gifts");
        Make.Add<GiftingTimerPanel>(timer,
            "m_doneButton", PanelButton<UIButtonDelegate>("Done", timer, 0f, -300f),
            "timerNotification", Make.Label("Timer", timer));

        GameObject panel = Panel("Gift Menu", uiRoot, "Gifts");
        GameObject grid = Make.Go("Gift Grid", panel, -300f, 200f);
        Make.Add<UIGrid>(grid, "cellWidth", 600f, "cellHeight", 80f, "maxPerLine", 2);
        Make.Add<GiftingMenu>(panel,
            "m_doneButton", PanelButton<UIButtonDelegate>("Done", panel, -200f, -300f),
            "m_giveButton", PanelButton<UIButtonDelegate>("Give", panel, 200f, -300f),
            "giftTimerPanel", timer,
            "giftPrefab", s_giftPane,
            "giftGrid", grid);
        return panel;
    }

    private static GameObject BuildMoreGames(GameObject uiRoot)
    {
        GameObject panel = Panel("More Games Menu", uiRoot, "More Games");
        PanelButton<MenuBackButton>("Back", panel, -560f, 300f);
        GameObject grid = Make.Go("Games Grid", panel, -450f, 220f);
        Make.Add<MoreGamesPanel>(panel,
            "m_moreGameLinkButton", s_moreGamesButton,
            "m_uiGrid", Make.Add<UIGrid>(grid, "cellWidth", 300f, "cellHeight", 70f, "maxPerLine", 4));
        return panel;
    }
}
