// The Main scene's story: the tutorial hint texts and the intro and reset cinematics with their
// actors. The conversations themselves are in src/Data/Conversations.csv.
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>
    /// Each hint is added under tutorialTexts and named after its id, so PressUpgrade becomes an
    /// object called "PressUpgrade". The place defaults to ShowMessage.EveryWhere and the alt text
    /// to empty. Every hint in Story() that names a place (Weavers, Combat, Recruiters, Inn) also
    /// passes an alt text, for example "Go to the weavers."
    /// </summary>
    static TutorialText Hint(TutorialTextID id, string text, ShowMessage where = ShowMessage.EveryWhere, string alt = "")
    {
        TutorialText t = Kit.Add<TutorialText>(id.ToString(), tutorialTexts);
        t.id = id;
        t.mainText = text;
        t.altText = alt;
        t.showMessage = where;
        return t;
    }

    /// <summary>
    /// The actor is named "Cinematic" plus its id, so CinematicEntityID.King gives "CinematicKing".
    /// It sits under world with its own child animator. The speaker may be null; the rabble is
    /// built that way and is given its speaker right after.
    /// </summary>
    static CinematicEntity Actor(CinematicEntityID id, ConversationEntity speaker)
    {
        CinematicEntity a = Kit.Add<CinematicEntity>("Cinematic" + id, world);
        a.conversationID = id;
        a.animator = Kit.Add<Animator>("animator", a);
        a.conversationEntity = speaker;
        return a;
    }

    /// <summary>
    /// Each actor tuple is split into three parallel arrays in the same order: ids, positions and
    /// facing. All actors stand at y = -3, and the camera is centred on the first actor's x, or on
    /// 0 when no actors are passed. Worked example: KingArrives with King at -2 and Steward at -4
    /// gives camera (-2, 0) and positions (-2, -3) and (-4, -3). FadeOut and Warp pass no actors,
    /// so their arrays are empty.
    /// </summary>
    static CinematicState State(Cinematic cinematic, string name, float seconds, CinematicEntityID speaker, string line, FadeEffectType fade, params (CinematicEntityID id, float x, bool left)[] actors)
    {
        CinematicState s = Kit.Add<CinematicState>(name, cinematic);
        s.timeToAction = seconds;
        s.speaker = speaker;
        s.conversationToSay = line;
        s.fadeEffect = fade;
        s.cameraPosition = new Vector2(actors.Length > 0 ? actors[0].x : 0, 0);
        s.cameraSpeed = 2;
        s.cinematicEntities = actors.Select(a => a.id).ToArray();
        s.cinematicPosition = actors.Select(a => new Vector2(a.x, -3)).ToArray();
        s.faceLeft = actors.Select(a => a.left).ToArray();
        return s;
    }

    static void Story()
    {
        tutorialTexts.allTutorialText = new[]
        {
            Hint(TutorialTextID.TapToEarnGold, "Tap the cottage to earn gold."),
            Hint(TutorialTextID.PressUpgrade, "Press Revolutionize to take over the cottage."),
            Hint(TutorialTextID.PressUpgradeVillager, "Level up the farmer."),
            Hint(TutorialTextID.PressMoveToNextCity, "Move on to the next building."),
            Hint(TutorialTextID.PurchaseNextBuilding, "Revolutionize the weavers.", ShowMessage.Weavers, "Go to the weavers."),
            Hint(TutorialTextID.DeployTroops, "Deploy your troops.", ShowMessage.Combat, "Return to the battle."),
            Hint(TutorialTextID.UpgradeTroops, "Upgrade your troops at the recruiters."),
            Hint(TutorialTextID.Recruiters, "Revolutionize the recruiters.", ShowMessage.Recruiters, "Go to the recruiters."),
            Hint(TutorialTextID.Unrest, "Upgrade the tavern to calm the people.", ShowMessage.Inn, "Go to the tavern."),
            Hint(TutorialTextID.Unrest2, "Upgrade the tavern again.", ShowMessage.Inn, "Go to the tavern."),
            Hint(TutorialTextID.Unrest3, "Upgrade the tavern once more.", ShowMessage.Inn, "Go to the tavern."),
        };

        // The portraits of the tutorial's speakers other than the king.
        conversations.tutorialSpriteStrings = new[] { "Steward", "General", "Queen" };
        // Each sprite is looked up by its name plus " portrait", such as "Steward portrait". The
        // sprites keep the same order as the strings.
        conversations.tutorialSprites = conversations.tutorialSpriteStrings.Select(s => Art(s + " portrait")).ToArray();

        // The actors: the court speaks through its members; the rabble and the queen, who joins
        // once the bank is taken, have their own.
        EntourageManager m = entourage;
        CinematicEntity king = Actor(CinematicEntityID.King, m.king.GetComponent<ConversationEntity>());
        CinematicEntity steward = Actor(CinematicEntityID.Steward, m.steward.GetComponent<ConversationEntity>());
        CinematicEntity rabble = Actor(CinematicEntityID.Rabble1, null);
        // The rabble has no court member to speak through, so a ConversationEntity is added to the
        // actor's own object.
        rabble.conversationEntity = rabble.gameObject.AddComponent<ConversationEntity>();
        CinematicEntity queen = Actor(CinematicEntityID.Queen, m.queen.GetComponent<ConversationEntity>());
        // This lock, set on BuildingBank at level 1, is the same object that the reset cinematic's
        // QueenFollows state reuses below.
        queen.extraLockRequirement = Lock(queen, LockRequirement.BuildingLevel, EntityID.BuildingBank, 1);
        cinematics.cinematicEntities = new[] { king, steward, rabble, queen };

        Cinematic intro = cinematics.introCinematic = Kit.Add<Cinematic>("IntroCinematic", world);
        // The opening state is created by State like the others, but it is stored in
        // initialCinematicState and kept out of the cinematicStates array.
        intro.initialCinematicState = State(intro, "Start", 0.5f, CinematicEntityID.None, "", FadeEffectType.None,
            (CinematicEntityID.King, -8, false), (CinematicEntityID.Steward, -10, false), (CinematicEntityID.Rabble1, 4, true));
        // The flag is set after State returns, because State leaves isInitialState untouched.
        intro.initialCinematicState.isInitialState = true;
        intro.cinematicStates = new[]
        {
            State(intro, "KingArrives", 3, CinematicEntityID.King, "This land needs a ruler.", FadeEffectType.None,
                (CinematicEntityID.King, -2, false), (CinematicEntityID.Steward, -4, false)),
            State(intro, "RabbleAnswers", 3, CinematicEntityID.Rabble1, "Who are you to rule us?", FadeEffectType.None,
                (CinematicEntityID.Rabble1, 2, true)),
            State(intro, "FadeOut", 2, CinematicEntityID.Steward, "Let us begin at the cottage.", FadeEffectType.FadeToBlack),
        };

        Cinematic reset = cinematics.resetCinematic = Kit.Add<Cinematic>("ResetCinematic", world);
        reset.isReset = true;
        // The reset cinematic's start places the queen at -6 beside the king and steward.
        reset.initialCinematicState = State(reset, "Start", 0.5f, CinematicEntityID.None, "", FadeEffectType.None,
            (CinematicEntityID.King, -2, false), (CinematicEntityID.Steward, -4, false), (CinematicEntityID.Queen, -6, false));
        reset.initialCinematicState.isInitialState = true;
        CinematicState farewell = State(reset, "QueenFollows", 3, CinematicEntityID.Queen, "Wait for me, my king!", FadeEffectType.None,
            (CinematicEntityID.Queen, 0, false));
        // The state shares the queen actor's lock object rather than a copy, so the same
        // BuildingBank requirement governs both the queen and her farewell line.
        farewell.extraLockRequirement = queen.extraLockRequirement;
        reset.cinematicStates = new[]
        {
            State(reset, "Flee", 3, CinematicEntityID.King, "We must flee through time!", FadeEffectType.None,
                (CinematicEntityID.King, 4, false), (CinematicEntityID.Steward, 2, false)),
            farewell,
            State(reset, "Warp", 3, CinematicEntityID.Steward, "Hold on to your crown.", FadeEffectType.TimeWarp),
        };
    }
}
