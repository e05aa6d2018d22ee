// The Main scene's combat: the troops and enemies, the encounters of No Man's Land, the spell buildings
// and their spells, the archery range, the dragon's den, the combat screen's buttons, health bars and
// the dragon; then the frontier: the wall at the end of the capital and the wastelands' waves and outpost.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>A spell: a prefab that the spell building holds and copies onto its targets. An over-time
    /// spell lasts as many seconds as its effect amount.</summary>
    static SpellEntity Spell(EntityID id, string name, SpellEffect effect, SpellTarget target, ResourceID cooldown, double seconds, params double[] amounts)
    {
        // Registering the spell as a prefab makes Kit.Finish turn it into an asset instead of a
        // live scene object.
        SpellEntity s = Kit.Prefab(Kit.Add<SpellEntity>(id.ToString(), world));
        s.entityID = id;
        s.entityName = name;
        s.entityDesc = name + ".";
        s.spellEffect = effect;
        s.spellTarget = target;
        s.cooldownCurrency = cooldown;
        s.coolDown = seconds;
        // Only Damage spells act at once. Heal, Inspire and Freeze run over time.
        s.overTime = effect != SpellEffect.Damage;
        // There are three costs, while the effect amounts and unrest have four entries indexed by
        // level, with index 0 meaning not learnt. Fireball at level 2 has effect amount 100 and
        // unrest 30.
        s.costAmount = new double[] { 1000, 5000, 20000 };
        s.spellEffectAmount = amounts;
        s.unrestAmount = new double[] { 0, 20, 30, 40 };
        // The four descriptions line up with levels 0 to 3.
        s.spellDesc = new[] { name + ": not learnt.", name + " level 1.", name + " level 2.", name + " level 3." };
        // The icon is looked up by the id's name plus "Icon", for example "SpellFireballIcon".
        s.entityIcon = Icons(id + "Icon");
        return s;
    }

    static SpellGenBuilding SpellBuilding(EntityID id, params SpellEntity[] spellEntities)
    {
        SpellGenBuilding b = Building<SpellGenBuilding>(city2, id, 2);
        b.spellEntities = spellEntities;
        Others(b);
        return b;
    }

    /// <summary>A troop or enemy prefab; its stats are indexed by level (level 0: not yet recruited).</summary>
    static CombatEntity Troop(EntityID id, string name, int range, double[] health, double[] damage, double[] unrest, EntityID achievement)
    {
        CombatEntity t = Kit.Prefab(Kit.Add<CombatEntity>(id.ToString(), world));
        t.entityID = id;
        t.entityName = name;
        t.entityDesc = t.longDesc = name + ".";
        // Kit.Fill would only hang a placeholder child for unset engine-type fields, and it skips
        // game types such as ConversationEntity. Adding these here puts real components on the
        // troop's own object.
        t.animator = t.gameObject.AddComponent<Animator>();
        t.audioSource = t.gameObject.AddComponent<AudioSource>();
        t.conversationEntity = t.gameObject.AddComponent<ConversationEntity>();
        t.attackRange = range;
        t.attackSpeed = 1;
        t.specialSpeed = 2;
        // Health, damage and unit cost each have five entries for levels 0 to 4. A level 2 Militia
        // has 150 health, 30 damage and a unit cost of 25.
        t.baseMaxHealth = health;
        t.baseDamage = damage;
        t.unitCost = unrest;
        t.costAmount = new double[] { 0, 2000, 10000, 50000 };
        t.achievementID = achievement;
        t.scoreAmount = 50;
        t.scoreForPurchase = 500;
        t.entityIcon = Icons(id + "Icon");
        return t;
    }

    /// <summary>A building whose encounter starts when the player reaches it.</summary>
    static CombatEncounter Encounter(BuildingEntity building, int soldiers, ReenforcementRate rate, EntityID[] enemies, int[] levels, params EntityID[] spells)
    {
        // The encounter goes on the building's own object, next to the building component.
        CombatEncounter e = building.gameObject.AddComponent<CombatEncounter>();
        e.possibleCombatEntities = enemies;
        e.possibleCombatEntitiesLevels = levels;
        e.maxNumberOfSoliders = soldiers;
        e.reenforcementRate = rate;
        e.possibleSpellEntities = spells;
        // Every possible spell starts at level 1, so one spell gives {1} and none gives an empty
        // array.
        e.possibleSpellEntitiesLevels = spells.Select(s => 1).ToArray();
        Others(building);
        return e;
    }

    static void Combat()
    {
        spells.spellBuilding1 = SpellBuilding(EntityID.BuildingWizardTower,
            Spell(EntityID.SpellFireball, "Fireball", SpellEffect.Damage, SpellTarget.FirstEnemy, ResourceID.Spell1, 30, 0, 50, 100, 200),
            Spell(EntityID.SpellLightningBolt, "Lightning Bolt", SpellEffect.Damage, SpellTarget.AllEnemy, ResourceID.Spell1, 45, 0, 50, 100, 200));
        spells.spellBuilding2 = SpellBuilding(EntityID.BuildingSpellFactory,
            Spell(EntityID.SpellHeal, "Heal", SpellEffect.Heal, SpellTarget.AllFriendly, ResourceID.Spell2, 30, 0, 3, 5, 8),
            Spell(EntityID.SpellInspire, "Inspire", SpellEffect.Inspire, SpellTarget.AllFriendly, ResourceID.Spell2, 40, 0, 5, 8, 12));
        spells.spellBuilding3 = SpellBuilding(EntityID.BuildingEnchanters,
            Spell(EntityID.SpellFreeze, "Freeze", SpellEffect.Freeze, SpellTarget.RandomEnemy, ResourceID.Spell3, 30, 0, 5, 8, 12),
            Spell(EntityID.SpellDarkStrike, "Dark Strike", SpellEffect.Damage, SpellTarget.WeakestEnemy, ResourceID.Spell3, 60, 0, 80, 160, 320));
        // The combat's spell list holds Fireball, Lightning Bolt and Freeze; the spell factory's
        // Heal and Inspire are not in it.
        combat.spellEntities = new[] { spells.spellBuilding1.spellEntities[0], spells.spellBuilding1.spellEntities[1], spells.spellBuilding3.spellEntities[0] };

        // Troops (the recruiters train the militia, the archery range the snipers) and the orcs.
        CombatEntity militia = Troop(EntityID.Miltia, "Militia", 1, new double[] { 0, 100, 150, 225, 340 }, new double[] { 0, 20, 30, 45, 70 }, new double[] { 0, 20, 25, 30, 35 }, EntityID.AchievementMilitia);
        CombatEntity sniper = Troop(EntityID.Sniper, "Sniper", 3, new double[] { 0, 60, 90, 135, 200 }, new double[] { 0, 25, 40, 60, 90 }, new double[] { 0, 30, 35, 40, 45 }, EntityID.AchievementSniper);
        // new double[5] gives the orcs an all-zero unit cost at every level, and they carry no
        // achievement.
        CombatEntity peon = Troop(EntityID.OrcPeon, "Orc Peon", 1, new double[] { 0, 40, 80, 160, 320 }, new double[] { 0, 4, 8, 16, 32 }, new double[5], EntityID.None);
        CombatEntity brute = Troop(EntityID.OrcHeavy, "Orc Brute", 1, new double[] { 0, 50, 100, 200, 400 }, new double[] { 0, 6, 12, 24, 48 }, new double[5], EntityID.None);
        // The order matters: Take(2) below gives buttons only to the first two entries, the
        // militia and the sniper.
        combat.combatEntities = new[] { militia, sniper, peon, brute };
        // First throws if city1 has no Recruiters, so those buildings must exist before Combat
        // runs.
        cityBuildings[city1].First(b => b.entityID == EntityID.BuildingRecruiters).linkedEntityToPurchase = militia;
        UnitGenBuilding range = Building<UnitGenBuilding>(city2, EntityID.BuildingArchers, 2);
        range.linkedCombatEntity = sniper;
        Others(range);

        EntityID[] orcs = { EntityID.OrcPeon, EntityID.OrcHeavy };
        // The level arrays run parallel to the orcs array. The first land fields level 1 peons and
        // brutes; the second fields level 2 of each, plus Freeze.
        Encounter(Building<NomansBuilding>(noman1, EntityID.NomansLand1, 1), 2, ReenforcementRate.Fast, orcs, new[] { 1, 1 });
        Encounter(Building<NomansBuilding>(noman1, EntityID.NomansLand2, 1), 3, ReenforcementRate.Medium, orcs, new[] { 2, 2 }, EntityID.SpellFreeze);

        DragonBuilding den = Building<DragonBuilding>(city2, EntityID.BuildingDragon, 2);
        Others(den);

        // The combat screen: a button per troop, a button per spell building, the dragon.
        CombatUI combatUI = ui.combatUI;
        combatUI.dragonButton.dragonBuilding = den;
        combatUI.combatButtons = combat.combatEntities.Take(2).Select(t =>
        {
            CombatButton b = ButtonOf<CombatButton>(t.name + "Button", combatUI.mainPanel);
            // The button field points at the Button on the same object, which Host.Press also
            // finds first.
            b.button = b.GetComponent<Button>();
            b.activeCombatEntity = t;
            return b;
        }).ToArray();
        combatUI.spellsHolder = Kit.Add<Transform>("spellsHolder", combatUI.mainPanel);
        // The index gives the names SpellButton1 to SpellButton3, in building order.
        combatUI.spellButtons = new[] { spells.spellBuilding1, spells.spellBuilding2, spells.spellBuilding3 }.Select((s, i) =>
        {
            SpellButton b = ButtonOf<SpellButton>("SpellButton" + (i + 1), combatUI.spellsHolder);
            b.button = b.GetComponent<Button>();
            b.spellGenBuilding = s;
            return b;
        }).ToArray();

        DragonUI dragonUI = ui.dragonUI;
        dragonUI.dragonAdReward = Reward<AdReward>("DragonAdvert", EntityID.AdRewardDragon, dragonUI, ResourceID.None, 0, ResourceID.DragonTokens, 1);
        // Like the offline gold advert, the dragon advert can be taken once per day.
        dragonUI.dragonAdReward.purchaseOption = PurchaseOption.purchaseOncePerDay;

        // Eight health bars sit under the canvas as live objects, each 100 long.
        combat.healthBars = Enumerable.Range(0, 8).Select(i => Kit.Add<HealthBar>("HealthBar" + i, canvas)).ToArray();
        foreach (HealthBar bar in combat.healthBars) bar.barlength = 100;
        // Like the troops, the dragon is a prefab whose audio source and animator sit on its own
        // object rather than on placeholder children.
        combat.dragon = Kit.Prefab(Kit.Add<Dragon>(world));
        combat.dragon.gameObject.AddComponent<AudioSource>();
        combat.dragon.gameObject.AddComponent<Animator>();

        Revolution();
    }

    /// <summary>The wall, last of the capital, and beyond it the wastelands: waves of orcs, then the outpost.</summary>
    static partial void Frontier()
    {
        WallBuilding wall = Building<WallBuilding>(city3, EntityID.BuildingWall, 3);
        // Three war costs, rising from 500000 to 2000000.
        wall.warCost = new double[] { 500000, 1000000, 2000000 };
        wall.wasteLand = wastelands;
        Others(wall);

        EntityID[] orcs = { EntityID.OrcPeon, EntityID.OrcHeavy };
        // The second wave is the harder one: four soldiers instead of three, orc levels 2 and 3
        // instead of 1 and 2, and Lightning Bolt instead of Fireball.
        WastelandBuilding wave1 = Building<WastelandBuilding>(wastelands, EntityID.BuildingWasteland1, 1);
        wave1.waveNumber = 1;
        Encounter(wave1, 3, ReenforcementRate.Fast, orcs, new[] { 1, 2 }, EntityID.SpellFireball);
        WastelandBuilding wave2 = Building<WastelandBuilding>(wastelands, EntityID.BuildingWasteland2, 1);
        wave2.waveNumber = 2;
        Encounter(wave2, 4, ReenforcementRate.Medium, orcs, new[] { 2, 3 }, EntityID.SpellLightningBolt);

        WastelandRewards outpost = Building<WastelandRewards>(wastelands, EntityID.BuildingWastelandReward, 2);
        // All three outpost rewards cost nothing, since their cost type is None and the amount is
        // 0.
        outpost.wastelandRewards = new[]
        {
            Reward<RewardEntity>("Gold Hoard", EntityID.None, outpost, ResourceID.None, 0, ResourceID.Gold, 600),
            Reward<RewardEntity>("Gem Chest", EntityID.None, outpost, ResourceID.None, 0, ResourceID.Gems, 20),
            Reward<RewardEntity>("Dragon Eggs", EntityID.None, outpost, ResourceID.None, 0, ResourceID.DragonTokens, 2),
        };
        foreach (RewardEntity r in outpost.wastelandRewards) r.showCurrencyConfirmation = false;
        Others(outpost);
        // The outpost is stored in buildings and also handed to the orc loot screen.
        buildings.wastelandReward = outpost;
        ui.orcLootUI.wasteLandReward = outpost;
    }
}
