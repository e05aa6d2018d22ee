// The Main scene's screens: every UIClass that UIManager names, with the panels, scroll holders and
// panel templates they use. Texts, images and buttons left unset get placeholders (Kit.Finish).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// canvas is set at the start of Screens and parents every screen, so Screen cannot run before
    /// it is set.
    /// </summary>
    static Transform canvas;

    /// <summary>A screen named after its class, with a main panel that it shows and hides.</summary>
    static T Screen<T>(bool core, bool currency, bool interrupt, OnBackButtonPressed back, bool returnable = false, string name = null) where T : UIClass
    {
        // Unless a name is given, the screen is named after its class, e.g. "CoreUI".
        // AnnouncementUI passes a name because its class is plain UIClass.
        T screen = Kit.Add<T>(name ?? typeof(T).Name, canvas);
        screen.mainPanel = Kit.Add<RectTransform>("mainPanel", screen);
        // The main panel starts inactive, and showRev follows the same flag as showCore.
        screen.mainPanel.gameObject.SetActive(false);
        screen.showCore = core;
        screen.showRev = core;
        screen.showCurrency = currency;
        screen.allowInterruption = interrupt;
        screen.backButtonPress = back;
        screen.returnable = returnable;
        return screen;
    }

    static T Popup<T>(bool returnable = false, string name = null) where T : UIClass
    {
        // Popups hide the HUD, show currencies, refuse interruption and close on the back button.
        return Screen<T>(false, true, false, OnBackButtonPressed.ClosePanel, returnable, name);
    }

    /// <summary>A panel that is its own RectTransform, as the scroll holders move it, animated by the UI manager's panel controller.</summary>
    static T UIPanelOf<T>(string name, Component parent, float spacing = 300) where T : UIPanel
    {
        // Creating the object with a RectTransform makes its transform that RectTransform, so the
        // cast below cannot fail.
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent.transform);
        T panel = g.AddComponent<T>();
        panel.rectTransform = (RectTransform)g.transform;
        panel.distanceBetweenPanels = spacing;
        panel.animator = g.AddComponent<Animator>();
        // ui.panelAnimation must be set before any panel is made, as Screens does at its top; a
        // panel made earlier would get no controller.
        panel.animator.runtimeAnimatorController = ui.panelAnimation;
        return panel;
    }

    /// <summary>A template panel kept out of the scene, copied by a scroll holder.</summary>
    static T Template<T>(string name, Component parent, float spacing = 300) where T : UIPanel
    {
        return Kit.Prefab(UIPanelOf<T>(name, parent, spacing));
    }

    /// <summary>A carousel: a ScrollRect across the screen at height y that a finger drags, its drag
    /// triggers wired to the holder's OnDragStart and OnDragEnd, as the scene's EventTrigger is.</summary>
    static UIScrollHolder Scroll(string name, Component parent, UIPanel template, float y = 0)
    {
        // The carousel is 1920 by 400 at height y, and FastTravelUI stacks two of them at 250 and
        // -250.
        RectTransform rect = Kit.Add<RectTransform>(name, parent).At(0, y);
        rect.sizeDelta = new Vector2(1920, 400);
        UIScrollHolder holder = rect.gameObject.AddComponent<UIScrollHolder>();
        holder.templatePanel = template;
        holder.contentHolder = Kit.Add<RectTransform>("contentHolder", holder);
        // holder and contentHolder are the same RectTransform, which the ScrollRect moves as its
        // content.
        holder.holder = holder.contentHolder;
        holder.activeScrollRect = rect.gameObject.AddComponent<ScrollRect>();
        holder.activeScrollRect.content = holder.contentHolder;
        EventTrigger trigger = rect.gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(Trigger(EventTriggerType.BeginDrag, holder.OnDragStart));
        trigger.triggers.Add(Trigger(EventTriggerType.EndDrag, holder.OnDragEnd));
        return holder;
    }

    static EventTrigger.Entry Trigger(EventTriggerType type, System.Action call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        // The listener ignores the BaseEventData and calls the action, so OnDragStart and
        // OnDragEnd need no event argument.
        entry.callback.AddListener(data => call());
        return entry;
    }

    static ProgressBar Bar(string name, Component parent)
    {
        ProgressBar bar = Kit.Add<ProgressBar>(name, parent);
        // Bar gives each bar a length of 200.
        bar.barlength = 200;
        return bar;
    }

    static T[] Many<T>(string name, Component parent, int count) where T : Component
    {
        // Copies are named by index, e.g. "SoldierPanel0" to "SoldierPanel3", and a count of 0
        // gives an empty array.
        return Enumerable.Range(0, count).Select(i => Kit.Add<T>(name + i, parent)).ToArray();
    }

    /// <summary>A button object that the game's button scripts drive.</summary>
    static T ButtonOf<T>(string name, Component parent) where T : Component
    {
        Button button = Kit.Add<Button>(name, parent);
        // The Image becomes the button's target graphic. T is added to the same object, so the
        // returned script shares its GameObject with the Button.
        button.targetGraphic = button.gameObject.AddComponent<Image>();
        return button.gameObject.AddComponent<T>();
    }

    static T BuildingPanelOf<T>(string name, Component parent) where T : BuildingPanel
    {
        T panel = UIPanelOf<T>(name, parent);
        // Each building panel gets its own progress bar and animation panel as children.
        panel.progressBar = Bar("progressBar", panel);
        panel.animationPanel = Kit.Add<UIAnimationPanel>("animationPanel", panel);
        return panel;
    }

    static RewardPackPanel RewardPack(Component parent)
    {
        RewardPackPanel pack = Kit.Add<RewardPackPanel>(parent);
        // There are three reward slots, each with one Text and one Image, so rewardText[i] and
        // rewardIcons[i] sit under rewardHolder[i]. Three is also the most prizes any tournament
        // pack holds.
        pack.rewardHolder = Many<RectTransform>("rewardHolder", pack, 3);
        pack.rewardText = pack.rewardHolder.Select(h => Kit.Add<Text>("rewardText", h)).ToArray();
        pack.rewardIcons = pack.rewardHolder.Select(h => Kit.Add<Image>("rewardIcon", h)).ToArray();
        return pack;
    }

    /// <summary>A lock that opens when its requirement is met.</summary>
    static ExtraLockRequirements Lock(Component parent, LockRequirement requirement, EntityID id = EntityID.None, int value = 0, CityID city = CityID.None)
    {
        // The lock is named after its requirement, e.g. "lockBuildingLevel". id, value and city
        // stay None, 0 and None when the requirement does not need them.
        ExtraLockRequirements l = Kit.Add<ExtraLockRequirements>("lock" + requirement, parent);
        l.lockRequirement = requirement;
        l.entityID = id;
        l.value = value;
        l.cityID = city;
        return l;
    }

    static void Screens()
    {
        canvas = Kit.Add<RectTransform>("Canvas");
        UIManager m = ui;
        // Both controllers are set before any panel is made, since UIPanelOf gives every panel
        // panelAnimation.
        m.panelAnimation = new AnimatorOverrideController { name = "panelAnimation" };
        m.panelController = new AnimatorOverrideController { name = "panelController" };
        // The four item panel sprites are "itemPanel0" to "itemPanel3".
        m.itemPanels = Icons("itemPanel", 4);

        // The item holder is made here, under the research manager, so ItemUI below and Meta's
        // items can both use it.
        research.itemHolder = Kit.Add<ResearchHolder>("ItemHolder", research);
        m.buttonManager = Kit.Add<ButtonManager>(canvas);
        m.buttonManager.pressedSprites = Icons("pressed", 2);
        m.buttonManager.unpressedSprites = Icons("unpressed", 2);
        m.fadeController = Kit.Add<FadeController>(canvas);
        m.fadeController.blackScreen = Kit.Add<Animator>("blackScreen", m.fadeController);
        // The black screen starts inactive.
        m.fadeController.blackScreen.gameObject.SetActive(false);
        m.coinDisplayController = Kit.Add<CoinDisplayController>(canvas);
        // There are five floating coin texts. Their visible and invisible colours differ only in
        // alpha, so hiding a text drops it to alpha 0 while it stays white.
        for (int i = 0; i < 5; i++)
        {
            CoinDisplayText coin = Kit.Add<CoinDisplayText>("CoinDisplayText" + i, m.coinDisplayController);
            coin.gameObject.AddComponent<Animator>();
            coin.rectTransform = Kit.Add<RectTransform>("rectTransform", coin);
            coin.mainTextVisible = coin.backgroundTextVisible = Color.white;
            coin.mainTextInvisible = coin.backgroundTextInvisible = new Color(1, 1, 1, 0);
            m.coinDisplayController.coinDisplayList.Add(coin);
        }

        // The HUD: the building and city names, the arrows and the unlockable buttons.
        CoreUI core = m.coreUI = Screen<CoreUI>(true, true, true, OnBackButtonPressed.CloseGame);
        core.leftArrow = Kit.Add<Button>("leftArrow", core.mainPanel);
        core.rightArrow = Kit.Add<Button>("rightArrow", core.mainPanel);
        // Only the right arrow gets an UnlockableGameButton, with overrideInteractability set; the
        // left arrow stays a plain Button.
        core.rightArrowUnlockable = core.rightArrow.gameObject.AddComponent<UnlockableGameButton>();
        core.rightArrowUnlockable.overrideInteractability = true;
        core.rightArrow.targetGraphic = core.rightArrow.gameObject.AddComponent<Image>();
        core.leftArrow.targetGraphic = core.leftArrow.gameObject.AddComponent<Image>();
        core.dailyButton = ButtonOf<UnlockableGameButton>("dailyButton", core.mainPanel);
        core.questButton = ButtonOf<UnlockableGameButton>("questButton", core.mainPanel);
        core.tournamentButton = ButtonOf<UnlockableGameButton>("tournamentButton", core.mainPanel);
        core.revolutionButton = ButtonOf<UnlockableGameButton>("revolutionButton", core.mainPanel);
        core.achievementButton = ButtonOf<UnlockableGameButton>("achievementButton", core.mainPanel);
        core.travelButton = ButtonOf<UnlockableGameButton>("travelButton", core.mainPanel);
        // Each button's save key is its object's name, so renaming a button object here changes
        // the key it is saved under.
        foreach (UnlockableGameButton b in new[] { core.rightArrowUnlockable, core.dailyButton, core.questButton, core.tournamentButton, core.revolutionButton, core.achievementButton, core.travelButton }) b.saveString = b.name;
        core.buildingNameUIPanel = Kit.Add<UIAnimationPanel>("buildingNameUIPanel", core.mainPanel);
        core.questCompletePanel = Kit.Add<QuestCompletePanel>(core.mainPanel);
        core.tutorialTextAnimation = UIPanelOf<UIPanel>("tutorialTextAnimation", core.mainPanel);
        core.tutorialTextText = Kit.Add<Text>("tutorialTextText", core.tutorialTextAnimation);

        // The currency bar screen allows interruption and ignores the back button.
        CurrencyUI currency = m.currencyUI = Screen<CurrencyUI>(false, true, true, OnBackButtonPressed.Nothing);
        currency.revolutionBar = Bar("revolutionBar", currency.mainPanel);

        // The building screen and its panels.
        BuildingUI building = m.buildingUI = Screen<BuildingUI>(true, true, true, OnBackButtonPressed.CloseGame);
        building.buildingInfoPanel = BuildingPanelOf<BuildingDetailsPanel>("BuildingDetailsPanel", building.mainPanel);
        building.buildingUpgradePanel = BuildingPanelOf<BuildingUpgradePanel>("BuildingUpgradePanel", building.mainPanel);
        building.choicePanel = BuildingPanelOf<BuildingChoicePanel>("BuildingChoicePanel", building.mainPanel);
        building.villagerPanel = BuildingPanelOf<BuildingVillagerPanel>("BuildingVillagerPanel", building.mainPanel);
        BuildingResearchPanel research1 = BuildingPanelOf<BuildingResearchPanel>("BuildingResearchPanel1", building.mainPanel);
        BuildingResearchPanel research2 = BuildingPanelOf<BuildingResearchPanel>("BuildingResearchPanel2", building.mainPanel);
        // The second research panel gets linkedResearchNumber 1, while the first keeps the
        // component's default.
        research2.linkedResearchNumber = 1;
        building.researchPanel1 = research1;
        building.researchPanel2 = research2;
        building.multipleLevelPanel = BuildingPanelOf<MultiplLevelPanel>("MultiplLevelPanel", building.mainPanel);
        building.revolutionPanel = BuildingPanelOf<BuildingPanel>("RevolutionPanel", building.mainPanel);
        // allPanels holds all eight building panels, and a panel not listed here is left out of
        // it.
        building.allPanels = new BuildingPanel[] { building.buildingInfoPanel, building.buildingUpgradePanel, building.choicePanel, building.villagerPanel, research1, research2, building.multipleLevelPanel, building.revolutionPanel };
        building.soldierUpdater = Kit.Add<SoldierUpdater>(building.mainPanel);
        // There are four soldier panels, each with its own animation panel.
        building.soldierUpdater.soldierPanels = Many<SoldierPanel>("SoldierPanel", building.soldierUpdater, 4);
        foreach (SoldierPanel s in building.soldierUpdater.soldierPanels) s.animationPanel = Kit.Add<UIAnimationPanel>("animationPanel", s);

        CombatUI combatUI = m.combatUI = Screen<CombatUI>(true, true, true, OnBackButtonPressed.CloseGame);
        combatUI.dragonButton = Kit.Add<DragonButton>(combatUI.mainPanel);

        ConfirmUI confirm = m.confirmUI = Popup<ConfirmUI>();
        confirm.upgradePanel = UIPanelOf<UpgradePanel>("UpgradePanel", confirm.mainPanel);
        // The cast succeeds because upgradePanel was just made as an UpgradePanel, and the four
        // confirm panels sit under it.
        UpgradePanel upgrade = (UpgradePanel)confirm.upgradePanel;
        upgrade.confirmPanel = Kit.Add<ConfirmGeneralPanel>(upgrade);
        upgrade.confirmCombatPanel = Kit.Add<ConfirmCombatPanel>(upgrade);
        upgrade.confirmGoldGenPanel = Kit.Add<ConfirmGoldGenPanel>(upgrade);
        upgrade.confirmResearchPanel = Kit.Add<ConfirmResearchPanel>(upgrade);
        confirm.entityPanel = UIPanelOf<EntityPanel>("EntityPanel", confirm.mainPanel);
        confirm.notEnoughCurrencyPanel = UIPanelOf<NotEnoughCurrencyPanel>("NotEnoughCurrencyPanel", confirm.mainPanel);
        // The not-enough-currency panel's lock opens at cottage level 1.
        confirm.notEnoughCurrencyPanel.extraLockRequirement = Lock(confirm.notEnoughCurrencyPanel, LockRequirement.BuildingLevel, EntityID.BuildingCottage, 1);
        confirm.currencyPanel = UIPanelOf<CurrencyPanel>("CurrencyPanel", confirm.mainPanel);
        confirm.empowerPanel = UIPanelOf<EmpowerPanel>("EmpowerPanel", confirm.mainPanel);
        confirm.confirmPanel = UIPanelOf<ConfirmPanel>("ConfirmPanel", confirm.mainPanel);
        confirm.confirmPanel.confirmConstantPulse = Kit.Add<UIAnimationPanel>("confirmConstantPulse", confirm.confirmPanel);
        // The war, revolution and purchased panels are plain UIPanels with no script of their own.
        confirm.warPanel = UIPanelOf<UIPanel>("WarPanel", confirm.mainPanel);
        confirm.revolutionPanel = UIPanelOf<UIPanel>("RevolutionPanel", confirm.mainPanel);
        Kit.Add<Text>("revolutionText", confirm.revolutionPanel).text = "The people revolt! Calm them before they overthrow you.";
        confirm.purchasedPanel = UIPanelOf<UIPanel>("PurchasedPanel", confirm.mainPanel);
        confirm.enterTournamentPanel = UIPanelOf<EnterTournamentPanel>("EnterTournamentPanel", confirm.mainPanel);
        confirm.enterTournamentPanel.rewardPackPanel = RewardPack(confirm.enterTournamentPanel);
        confirm.exitTournamentPanel = UIPanelOf<ExitTournamentPanel>("ExitTournamentPanel", confirm.mainPanel);
        confirm.exitTournamentPanel.rewardPackPanel = RewardPack(confirm.exitTournamentPanel);
        // uiPanels lists all eleven confirm panels built above.
        confirm.uiPanels = new UIPanel[] { confirm.upgradePanel, confirm.entityPanel, confirm.notEnoughCurrencyPanel, confirm.currencyPanel, confirm.empowerPanel, confirm.confirmPanel, confirm.warPanel, confirm.revolutionPanel, confirm.purchasedPanel, confirm.enterTournamentPanel, confirm.exitTournamentPanel };

        ChoiceUI choice = m.choiceUI = Popup<ChoiceUI>();
        // Templates are parented to the screen object rather than to its main panel.
        choice.scrollHolder = Scroll("scrollHolder", choice.mainPanel, Template<ChoicePanel>("ChoicePanel", choice));

        FastTravelUI travel = m.fastTravelUI = Popup<FastTravelUI>(true);
        // Fast travel has two carousels, cities above and buildings below.
        travel.cityScrollHolder = Scroll("cityScrollHolder", travel.mainPanel, Template<TravelPanelCity>("TravelPanelCity", travel), 250);
        travel.buildingScrollHolder = Scroll("buildingScrollHolder", travel.mainPanel, Template<TravelPanelBuilding>("TravelPanelBuilding", travel), -250);

        RevolutionUI revolution = m.revolutionUI = Popup<RevolutionUI>();
        revolution.scrollHolder = Scroll("scrollHolder", revolution.mainPanel, Template<RevolutionPanel>("RevolutionPanel", revolution));

        ItemUI items = m.itemUI = Popup<ItemUI>(true);
        // The items screen lists the same holder whose research Meta fills with items.
        items.availableItems = research.itemHolder;
        items.template = Template<ItemPanel>("ItemPanel", items);
        items.holder = Kit.Add<RectTransform>("holder", items.mainPanel);

        QuestUI quest = m.questUI = Popup<QuestUI>();
        quest.animationPanel = Kit.Add<UIAnimationPanel>("animationPanel", quest.mainPanel);

        EntourageUI entourageUI = m.entourageUI = Popup<EntourageUI>(true);
        // The court list and a member's skin list are separate popups, each with its own carousel
        // and template.
        entourageUI.scrollHolder = Scroll("scrollHolder", entourageUI.mainPanel, Template<EntouragePanel>("EntouragePanel", entourageUI));
        EntourageCharacterUI character = m.entourageCharacterUI = Popup<EntourageCharacterUI>();
        character.scrollHolder = Scroll("scrollHolder", character.mainPanel, Template<SkinPanel>("SkinPanel", character));

        // The cutscene and tutorial screens hide both the HUD and currencies, refuse interruption
        // and close on back.
        m.cutsceneUI = Screen<CutsceneUI>(false, false, false, OnBackButtonPressed.ClosePanel);
        GambleUI gamble = m.gambleUI = Popup<GambleUI>();
        // The gamble template is made with Kit.Add rather than Template, so it gets none of
        // UIPanelOf's cast, spacing or animator; its panelRectTransform is added as a child.
        gamble.template = Kit.Prefab(Kit.Add<GamblePanel>(gamble));
        gamble.template.panelRectTransform = Kit.Add<RectTransform>("panelRectTransform", gamble.template);
        gamble.holder = Kit.Add<RectTransform>("holder", gamble.mainPanel);

        OrcLootUI orcLoot = m.orcLootUI = Popup<OrcLootUI>();
        // There are three raid prize panels, "RaidPrize0" to "RaidPrize2".
        orcLoot.raidPrizes = Enumerable.Range(0, 3).Select(i => UIPanelOf<UIPanel>("RaidPrize" + i, orcLoot.mainPanel)).ToArray();

        OptionsUI options = m.optionsUI = Popup<OptionsUI>(true);
        options.buttonPanel = Kit.Add<UIAnimationPanel>("buttonPanel", options.mainPanel);
        options.soundButton = ButtonOf<GameButton>("soundButton", options.mainPanel);
        options.musicButton = ButtonOf<GameButton>("musicButton", options.mainPanel);

        ShopUI shop = m.shopUI = Popup<ShopUI>(true);
        // There are four shop templates, and the single scroll holder starts from the gems
        // template.
        shop.gemsTemplate = Template<IAPPanel>("GemsPanel", shop);
        shop.chestTemplate = Template<IAPPanel>("ChestPanel", shop);
        shop.goldTemplate = Template<IAPPanel>("GoldPanel", shop);
        shop.goldTapperTemplate = Template<IAPPanel>("GoldTapperPanel", shop);
        shop.normalScrollHolder = Scroll("normalScrollHolder", shop.mainPanel, shop.gemsTemplate);
        shop.infoTextPulse = Kit.Add<UIAnimationPanel>("infoTextPulse", shop.mainPanel);
        // shopText is indexed by panel: entry 0 is empty, 1 is Gems and 3 is Gold, which are the
        // panelNumbers that Currencies gives gems and gold.
        shop.shopText = new[] { "", "Gems", "Chests", "Gold", "Perks" };

        DailyRewardUI daily = m.dailyRewardUI = Popup<DailyRewardUI>(true);
        daily.scrollHolder = Scroll("scrollHolder", daily.mainPanel, Template<DailyRewardPanel>("DailyRewardPanel", daily));

        m.buildingInfoUI = Popup<BuildingInfoUI>();
        ChestUI chest = m.chestUI = Popup<ChestUI>();
        chest.entityPanel = UIPanelOf<EntityPanel>("EntityPanel", chest.mainPanel);
        m.advertUI = Popup<AdvertUI>();
        m.dragonUI = Popup<DragonUI>();
        // AnnouncementUI has no class of its own, so it is a plain UIClass whose text is set here.
        m.announcementUI = Popup<UIClass>(false, "AnnouncementUI");
        Kit.Add<Text>("announcement", m.announcementUI.mainPanel).text = "News from the court: new cities await their king.";
        PrestigeUI prestige = m.prestigeUI = Popup<PrestigeUI>();
        // The prestige screen gets two animation panels for the doubled credits.
        prestige.doubleApplied1 = Kit.Add<UIAnimationPanel>("doubleApplied1", prestige.mainPanel);
        prestige.doubleApplied2 = Kit.Add<UIAnimationPanel>("doubleApplied2", prestige.mainPanel);
        m.offlineUI = Popup<OfflineGoldUI>();
        m.unrestUI = Popup<UnrestUI>();
        RaidUI raid = m.raidUI = Popup<RaidUI>();
        // There are five rank sprites, "rank0" to "rank4".
        raid.rankSprite = Icons("rank", 5);
        AchievementUI achievementUI = m.achievementUI = Popup<AchievementUI>(true);
        achievementUI.scrollHolder = Scroll("scrollHolder", achievementUI.mainPanel, Template<AchievementPanel>("AchievementPanel", achievementUI));
        m.reviewUI = Popup<ReviewUI>();
        TournamentUI tournament = m.tournamentUI = Popup<TournamentUI>();
        // There are five tournament panels, matching the five places each tournament rewards and
        // the five tournament scores.
        tournament.tournamentPanels = Many<TournamentPanel>("TournamentPanel", tournament.mainPanel, 5);
        foreach (TournamentPanel p in tournament.tournamentPanels)
        {
            p.rewardPackPanel = RewardPack(p);
            p.animationPanel = Kit.Add<UIAnimationPanel>("animationPanel", p);
        }

        // The tutorial panel goes under the tutorial screen's main panel, so it is hidden until
        // that panel is shown.
        TutorialUI tutorial = m.tutorialUI = Screen<TutorialUI>(false, false, false, OnBackButtonPressed.ClosePanel);
        tutorial.tutorialPanel = Kit.Add<UIAnimationPanel>("tutorialPanel", tutorial.mainPanel);

        // allUI lists 28 screens. coreUI, currencyUI and tutorialUI are built above but are not in
        // it.
        m.allUI = new UIClass[]
        {
            m.buildingUI, m.combatUI, m.confirmUI, m.choiceUI, m.fastTravelUI, m.revolutionUI, m.itemUI, m.questUI,
            m.entourageUI, m.entourageCharacterUI, m.cutsceneUI, m.gambleUI, m.orcLootUI, m.optionsUI, m.shopUI,
            m.dailyRewardUI, m.buildingInfoUI, m.chestUI, m.advertUI, m.dragonUI, m.announcementUI, m.prestigeUI,
            m.offlineUI, m.unrestUI, m.raidUI, m.achievementUI, m.reviewUI, m.tournamentUI,
        };
    }
}
