// The Main scene's combat: the spell buildings and their spells, the dragon's den, troops, enemies,
// health bars and the dragon.
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A spell: a prefab that the spell building holds and copies onto its targets.</summary>
    static SpellEntity Spell(EntityID id, string name, SpellEffect effect, SpellTarget target, ResourceID cooldown, double seconds)
    {
        SpellEntity s = Kit.Prefab(Kit.Add<SpellEntity>(id.ToString(), world));
        s.entityID = id;
        s.entityName = name;
        s.entityDesc = name + ".";
        s.spellEffect = effect;
        s.spellTarget = target;
        s.cooldownCurrency = cooldown;
        s.coolDown = seconds;
        s.costAmount = new double[] { 1000, 5000, 20000 };
        s.spellEffectAmount = new double[] { 0, 50, 100, 200 };
        s.unrestAmount = new double[] { 0, 20, 30, 40 };
        s.spellDesc = new[] { name + ": not learnt.", name + " level 1.", name + " level 2.", name + " level 3." };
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

    static void Combat()
    {
        spells.spellBuilding1 = SpellBuilding(EntityID.BuildingWizardTower,
            Spell(EntityID.SpellFireball, "Fireball", SpellEffect.Damage, SpellTarget.FirstEnemy, ResourceID.Spell1, 30),
            Spell(EntityID.SpellLightningBolt, "Lightning Bolt", SpellEffect.Damage, SpellTarget.AllEnemy, ResourceID.Spell1, 45));
        spells.spellBuilding2 = SpellBuilding(EntityID.BuildingSpellFactory,
            Spell(EntityID.SpellHeal, "Heal", SpellEffect.Heal, SpellTarget.AllFriendly, ResourceID.Spell2, 30),
            Spell(EntityID.SpellInspire, "Inspire", SpellEffect.Inspire, SpellTarget.AllFriendly, ResourceID.Spell2, 40));
        spells.spellBuilding3 = SpellBuilding(EntityID.BuildingEnchanters,
            Spell(EntityID.SpellFreeze, "Freeze", SpellEffect.Freeze, SpellTarget.RandomEnemy, ResourceID.Spell3, 30),
            Spell(EntityID.SpellDarkStrike, "Dark Strike", SpellEffect.Damage, SpellTarget.WeakestEnemy, ResourceID.Spell3, 60));

        DragonBuilding den = Building<DragonBuilding>(city2, EntityID.BuildingDragon, 2);
        Others(den);
        ui.combatUI.dragonButton.dragonBuilding = den;

        combat.healthBars = Enumerable.Range(0, 8).Select(i => Kit.Add<HealthBar>("HealthBar" + i, canvas)).ToArray();
        foreach (HealthBar bar in combat.healthBars) bar.barlength = 100;
        combat.dragon = Kit.Prefab(Kit.Add<Dragon>(world));
        combat.dragon.gameObject.AddComponent<AudioSource>();
        combat.dragon.gameObject.AddComponent<Animator>();
    }
}
