// The Main scene's entourage: the king and his court who follow the active building and speak in
// conversations, with their skins and empowerment, the gold tapper, the tap master, the enemy of the
// state, the agitators and the story enemies.
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A character with a holder that shows it, an animator and its conversation entity.</summary>
    static T Character<T>(string name, EntityID id, float offsetX, bool unlocked) where T : Entourage
    {
        // T lets the TapMaster, EnemyOfTheState and StoryEnemy calls get their own Entourage
        // subclass back without a cast. Every field set here can still be changed by the caller
        // afterwards.
        T e = Kit.Add<T>(name, world);
        e.entityID = id;
        e.entityName = name;
        e.entityDesc = name + " of the court.";
        e.longDesc = name + " serves the crown.";
        e.unlockedText = "Unlocked later in the story.";
        e.unlockAtStart = unlocked;
        // The animator is a child of holder, not of e. Deactivating the holder, as Entourage()
        // does for the enemy of the state, therefore hides the animated body too.
        e.holder = Kit.Add<Transform>("holder", e);
        e.animator = Kit.Add<Animator>("animator", e.holder);
        // Only x varies between characters and y is fixed at -3. The court lines up leftwards from
        // the King at -3 to the Queen at -13, two units apart.
        e.entourageOffset = new Vector2(offsetX, -3);
        e.gameObject.AddComponent<EntourageConversationEntity>().connectedEntourage = e;
        e.researchHolder = Kit.Add<ResearchHolder>("researchHolder", e);
        return e;
    }

    static Entourage Member(string name, EntityID id, float offsetX, bool unlocked, BonusID bonus, ResourceID prize, double amount)
    {
        // Member adds the character to allEntourage, which Build copies into the manager's
        // allEntourage. The characters that Entourage() makes with Character alone are not added.
        Entourage e = Character<Entourage>(name, id, offsetX, unlocked);
        e.bonusID = bonus;
        // The advert costs nothing (ResourceID.None, 0) and grants amount of prize. For example,
        // the King's advert gives 60 Gold and the General's gives 1 Dragon Token.
        e.adReward = Reward<AdReward>(name + "Advert", EntityID.None, e, ResourceID.None, 0, prize, amount);
        e.adReward.attachedEntourage = e;
        allEntourage.Add(e);
        return e;
    }

    /// <summary>A skin of a court member: worn for free, bought with gems, or sold in a pack.</summary>
    static EntourageSkin Skin(Entourage e, EntityID id, string name, double gems, double bonus, bool fromPack = false)
    {
        // Skins are children of the member's researchHolder, the same holder whose research array
        // Court fills, so Character must already have run for e.
        EntourageSkin s = Kit.Add<EntourageSkin>(id.ToString(), e.researchHolder);
        s.entityID = id;
        s.entityName = name;
        s.entityDesc = "The " + e.entityName + " in " + name + ".";
        s.entourage = e;
        s.skin = new AnimatorOverrideController { name = id.ToString() };
        s.entityIcon = Icons(id + "Icon");
        // bonusID is copied when the skin is created, so the member's bonusID must be set before
        // any of its skins are made, as Member does.
        s.bonusID = e.bonusID;
        // Index 0 is the unworn state with no bonus and index 1 is the worn bonus, e.g. 0.5 for
        // the King's Golden Armour.
        s.bonusAmount = new[] { 0, bonus };
        s.costAmount = new double[] { 0 };
        s.researchDesc = new[] { name, name };
        s.fromPack = fromPack;
        // Only a positive gem price creates a purchase entity. Golden Armour gets one at 500 gems,
        // while Plain Clothes and the pack-only Dragon Cloak, both at 0, get none. The back-link
        // lets the entity reach its skin.
        if (gems > 0)
        {
            s.rewardEntity = Reward<RewardEntity>(name, EntityID.None, s, ResourceID.Gems, gems, ResourceID.None, 1);
            s.rewardEntity.rewardEntity = s;
        }
        return s;
    }

    /// <summary>A member's skins and empowerment, whose bonuses count towards the game's.</summary>
    static void Court(Entourage e, EntityID firstSkin, EntityID empower, double bonus, params EntourageSkin[] more)
    {
        // Empowerment costs 40 gems and gives twice the Fine Robes bonus: the King's 0.25 becomes
        // 0.5 and the Steward's 50 becomes 100.
        EmpowerEntity p = Kit.Add<EmpowerEntity>(empower.ToString(), e.researchHolder);
        p.entityID = empower;
        p.entityName = "Empower the " + e.entityName;
        p.empoweredEntity = e;
        p.costType = ResourceID.Gems;
        p.costAmount = new double[] { 40 };
        p.bonusID = e.bonusID;
        p.bonusAmount = new[] { 0, bonus * 2 };
        p.researchDesc = new[] { "Empower the " + e.entityName + " for a greater bonus.", "The " + e.entityName + " is empowered." };
        p.entityIcon = Icons(empower + "Icon");
        p.score = 1000;
        e.empowerEntity = p;
        // firstSkin + 1 is the EntityID value one above firstSkin, so a member's first two skin
        // ids must be consecutive in the enum. Any extra skins follow them in the order they were
        // passed.
        e.entoruageSkins = new[] { Skin(e, firstSkin, "Plain Clothes", 0, 0), Skin(e, firstSkin + 1, "Fine Robes", 50, bonus) }.Concat(more).ToArray();
        // Skins come first and the empowerment comes last, so the King's research array holds four
        // skins and then EmpowerKing.
        e.researchHolder.research = e.entoruageSkins.Concat(new ResearchEntity[] { p }).ToArray();
        researchHolders.Add(e.researchHolder);
    }

    /// <summary>An enemy of the story who stands by the building that shows it.</summary>
    static Enemy StoryEnemy(string name, EnemyToShow show)
    {
        // Story enemies start locked at x 3. Their EnemyToShow values are the ones that the bank's
        // and the gambling hall's ShowEnemy components name in Meta.
        Enemy e = Character<Enemy>(name, EntityID.None, 3, false);
        e.enemyToShow = show;
        return e;
    }

    static void Entourage()
    {
        EntourageManager m = entourage;
        // All six Member calls must come before the Court calls, because Court and Skin read each
        // member's bonusID and researchHolder.
        m.king = Member("King", EntityID.KingEntourage, -3, true, BonusID.BonusGold, ResourceID.Gold, 60);
        m.steward = Member("Steward", EntityID.StewardEntourage, -5, true, BonusID.BonusMaxUnrest, ResourceID.UnrestPercentage, 25);
        m.sneak = Member("Sneak", EntityID.SneakEntourage, -7, false, BonusID.BonusDamage, ResourceID.FiftyPercentDamageBoost, 300);
        m.prManager = Member("PRAgent", EntityID.PRManagerEntourage, -9, false, BonusID.BonusMaxUnrest, ResourceID.FiftyPercentMoraleBoost, 300);
        m.ministerOfInfo = Member("General", EntityID.MinisterOfInformationEntourage, -11, false, BonusID.BonusHealth, ResourceID.DragonTokens, 1);
        m.queen = Member("Queen", EntityID.QueenEntourage, -13, false, BonusID.BonusGold, ResourceID.FiftyPercentGoldBoost, 300);
        // The King's extra Skin calls run as arguments, before Court makes his first two skins.
        // Court still places Plain Clothes and Fine Robes ahead of them in the array.
        Court(m.king, EntityID.KingSkin1, EntityID.EmpowerKing, 0.25,
            Skin(m.king, EntityID.KingSkin3, "Golden Armour", 500, 0.5), Skin(m.king, EntityID.KingSkin4, "Dragon Cloak", 0, 0.5, true));
        Court(m.steward, EntityID.StewardSkin1, EntityID.EmpowerSteward, 50);
        Court(m.sneak, EntityID.SneakSkin1, EntityID.EmpowerSneak, 0.25);
        Court(m.prManager, EntityID.PRManagerSkin1, EntityID.EmpowerPRAgent, 50);
        Court(m.ministerOfInfo, EntityID.General1, EntityID.EmpowerGeneral, 0.25);
        Court(m.queen, EntityID.QueenSkin1, EntityID.EmpowerQueen, 0.25);

        // The plain Enemy stands at x 3 like the TapMaster and the story enemies, and it gets no
        // bonus, advert or skins.
        m.enemy = Character<Entourage>("Enemy", EntityID.None, 3, false);
        m.goldTapper = Character<Entourage>("GoldTapper", EntityID.None, -3, false);
        m.goldTapperAttachment = Kit.Add<GoldTapper>(m.goldTapper);
        m.tapMaster = Character<TapMaster>("TapMaster", EntityID.None, 3, false);
        m.enemyOfTheState = Character<EnemyOfTheState>("EnemyOfTheState", EntityID.None, 5, false);
        // Hidden until it appears; its collider is on the holder, so a hidden enemy is not tapped.
        m.enemyOfTheState.colliderToCheck = Kit.Add<Collider2D>("colliderToCheck", m.enemyOfTheState.holder);
        m.enemyOfTheState.holder.gameObject.SetActive(false);
        m.backgroundAgitators = new Entourage[]
        {
            Character<Entourage>("Agitator1", EntityID.None, -1, false),
            Character<Entourage>("Agitator2", EntityID.None, 1, false),
        };
        m.enemies = new[] { StoryEnemy("SenateLeader", EnemyToShow.SenateLeader), StoryEnemy("BlackKnight", EnemyToShow.BlackKnight) };
    }
}
