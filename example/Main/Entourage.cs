// The Main scene's entourage: the king and his court who follow the active building and speak in
// conversations, the gold tapper, the tap master, the enemy of the state, the agitators and enemies.
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A character with a holder that shows it, an animator and its conversation entity.</summary>
    static T Character<T>(string name, EntityID id, float offsetX, bool unlocked) where T : Entourage
    {
        T e = Kit.Add<T>(name, world);
        e.entityID = id;
        e.entityName = name;
        e.entityDesc = name + " of the court.";
        e.longDesc = name + " serves the crown.";
        e.unlockedText = "Unlocked later in the story.";
        e.unlockAtStart = unlocked;
        e.holder = Kit.Add<Transform>("holder", e);
        e.animator = Kit.Add<Animator>("animator", e.holder);
        e.entourageOffset = new Vector2(offsetX, -3);
        e.gameObject.AddComponent<EntourageConversationEntity>().connectedEntourage = e;
        e.researchHolder = Kit.Add<ResearchHolder>("researchHolder", e);
        return e;
    }

    static Entourage Member(string name, EntityID id, float offsetX, bool unlocked, BonusID bonus, ResourceID prize, double amount)
    {
        Entourage e = Character<Entourage>(name, id, offsetX, unlocked);
        e.bonusID = bonus;
        e.adReward = Reward<AdReward>(name + "Advert", EntityID.None, e, ResourceID.None, 0, prize, amount);
        e.adReward.attachedEntourage = e;
        allEntourage.Add(e);
        return e;
    }

    static void Entourage()
    {
        EntourageManager m = entourage;
        m.king = Member("King", EntityID.KingEntourage, -3, true, BonusID.BonusGold, ResourceID.Gold, 60);
        m.steward = Member("Steward", EntityID.StewardEntourage, -5, true, BonusID.BonusMaxUnrest, ResourceID.UnrestPercentage, 25);
        m.sneak = Member("Sneak", EntityID.SneakEntourage, -7, false, BonusID.BonusDamage, ResourceID.FiftyPercentDamageBoost, 300);
        m.prManager = Member("PRAgent", EntityID.PRManagerEntourage, -9, false, BonusID.BonusMaxUnrest, ResourceID.FiftyPercentMoraleBoost, 300);
        m.ministerOfInfo = Member("General", EntityID.MinisterOfInformationEntourage, -11, false, BonusID.BonusHealth, ResourceID.DragonTokens, 1);
        m.queen = Member("Queen", EntityID.QueenEntourage, -13, false, BonusID.BonusGold, ResourceID.FiftyPercentGoldBoost, 300);

        m.enemy = Character<Entourage>("Enemy", EntityID.None, 3, false);
        m.goldTapper = Character<Entourage>("GoldTapper", EntityID.None, -3, false);
        m.goldTapperAttachment = Kit.Add<GoldTapper>(m.goldTapper);
        m.tapMaster = Character<TapMaster>("TapMaster", EntityID.None, 3, false);
        m.enemyOfTheState = Character<EnemyOfTheState>("EnemyOfTheState", EntityID.None, 5, false);
        m.enemyOfTheState.colliderToCheck = Kit.Add<Collider2D>("colliderToCheck", m.enemyOfTheState);
        m.backgroundAgitators = new Entourage[]
        {
            Character<Entourage>("Agitator1", EntityID.None, -1, false),
            Character<Entourage>("Agitator2", EntityID.None, 1, false),
        };
        m.enemies = new Enemy[0];
    }
}
