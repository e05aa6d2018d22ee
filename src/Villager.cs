/*
 * Runs a villager attached to a building: its level, the output multiplier that level gives, the
 * gold cost of the next level, and coin effects. Initialize stores the building, computes the
 * modifier and cost, and spawns the coin particles; it must run before any level, cost or purchase
 * call, because those read activeBuilding. The level is kept in save data under a key built from
 * the building's EntityID name. SetVillagerLevel writes that level and recomputes the modifier and
 * cost, so each purchase prices the following level afresh.
 */
using UnityEngine.UI;
using UnityEngine;

public class Villager : ConversationEntity
{
    public double villagerModifier;
    private double nextVillagerModifier;
    private double villagerCost;
    const float villagerCostMultiplier = 1.3f;

    const float villagerCostLongTerm = 1.04f;

    public Sprite villagerSprite;
    public string villagerName;
    public BuildingEntity activeBuilding;
    public int villagerBonus;
    public ParticleSystem coinSystem;
    public string villagerGamblingText = "What? I lost all my money already? Oh no!";
    public AudioSource audioSource;
    public ExtraLockRequirements speakLockRequirements;

    public override bool CanConversationEntitySpeak()
    {
        // The Unity object bool check is false when no requirement is assigned or it has been
        // destroyed, and in that case the villager can always speak.
        if(!speakLockRequirements)
        {
            return true;
        }
        return speakLockRequirements.IsUnlocked();
    }
    private void Awake()
    {
        // The field is only overwritten when a component exists, so an AudioSource assigned in the
        // Inspector stays when there is none on this object.
        if(GetComponent<AudioSource>() != null)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }
    public bool IsVillagerAGambler()
    {
        if(villagerBonus > 0)
        {
            return true;
        }
        return false;
    }

    public void FireCoin()
    {
        // Emits one coin and plays its sound; without a particle system neither happens.
        if (coinSystem != null)
        {
            coinSystem.Emit(1);
            PlayCoinNoise();
        }
    }

    public void PlayCoinNoise()
    {
        GetSoundManager().PlayCoinSound(audioSource);
    }

    public void SetParticleSystem()
    {
        // Copies the building manager's coin template, parents it to this villager one unit above
        // its origin, and tilts it -90 degrees about x.
        coinSystem = Instantiate(GetBuildingManager().coinSystem);
        coinSystem.transform.SetParent(transform);
        coinSystem.transform.localPosition = new Vector2(0, 1);
        coinSystem.transform.eulerAngles = new Vector3(-90, 0, 0);
    }

    public void Initialize(BuildingEntity newBuildingEntity)
    {
        // The building must be set first, since SetVillagerModifier reads its gold generator's
        // cost.
        activeBuilding = newBuildingEntity;
        SetVillagerModifier();
        SetParticleSystem();
    }

    public Sprite GetVillagerIcon()
    {
        return villagerSprite;
    }

    public string GetVillagerName()
    {
        return villagerName;
    }

    public int GetVillagerLevel()
    {
        if(activeBuilding != null)
        {
            return GetSaveManager().GetSaveData("Entity" + activeBuilding.GetEntityID() + "VillagerLevel");
        }
        return 0;
    }

    public void SetVillagerLevel(int amount)
    {
        GetSaveManager().SaveData("Entity" + activeBuilding.GetEntityID() + "VillagerLevel", amount);
        SetVillagerModifier();
    }

    public double GetVillagerModifier()
    {
        return villagerModifier;
    }

    public bool IsMaxLevel()
    {
        // Levels stop at 99; purchases are refused from then on.
        if(GetVillagerLevel() >= 99)
        {
            return true;
        }
        return false;
    }

    public void SetVillagerModifier()
    {
        // At level L the multiplier is 1 + L and the next is 2 + L; at level 3 that gives 4 and 5.
        double levelModifier = 1.0 + GetVillagerLevel() * 1.0;
        double nextLevelModifier = 1.0 + (GetVillagerLevel() + 1) * 1.0;

        // The tier factor grows 0.7 per level; at level 3 it is 3.1.
        double tierBonus = 1.0 + GetVillagerLevel() * 0.7;

        double largeMultiplyBonus = 1.0;

        // The long-term factor only enters the cost from level 10 onwards; below that it stays at
        // 1.
        if (GetVillagerLevel() >= 10)
        {
            largeMultiplyBonus = GetModifier(GetVillagerLevel(), villagerCostLongTerm);
        }

        villagerModifier = levelModifier;
        nextVillagerModifier = nextLevelModifier;

        float costModifier = (float)GetModifier(GetVillagerLevel() + 1, villagerCostMultiplier);

        // The base is one fifth of the gold generator's second cost entry, so a cost entry of 500
        // starts at 100 before the growth, tier and long-term factors multiply it.
        villagerCost = (activeBuilding.GetGoldGenBuilding().costAmount[1] / 5.0) * costModifier * tierBonus  * largeMultiplyBonus;


    }

    public string GetVillagerUpgradeText()
    {
        return "x" + ConvertNumberToNiceNumber(villagerModifier) + " > x" + ConvertNumberToNiceNumber(nextVillagerModifier);
    }

    public string GetVillagerLevelText()
    {
        // The displayed level is one higher than the stored level, so a fresh villager reads
        // "Level 1".
        return "Level " + (GetVillagerLevel() + 1);
    }

    public double GetVillagerCost()
    {
        // The bonus scales the stored cost; a bonus of 0.2 makes it 1.2 times as expensive.
        return villagerCost * (1f + GetBonus(BonusID.BonusVillagerCost)); 
    }

    public void BuyMultipleLevels(int levels)
    {
        int levelsBought = 0;
        // Each pass checks the level cap and affordability again at the new, higher cost, so
        // passes that fail are skipped and fewer levels than requested may be bought.
        for (int i = 0; i < levels; i++)
        {
            if (!IsMaxLevel() && CanAfford(ResourceID.Gold, GetVillagerCost()) == true)
            {
                if (ApplyCost(ResourceID.Gold, GetVillagerCost()))
                {
                    SetVillagerLevel(GetVillagerLevel() + 1);
                    levelsBought += 1;
                }
            }
        }

        if (activeBuilding != null)
        {
            // Score rises once for the whole batch, at half the building's unrest for each level
            // bought.
            IncreaseScore(activeBuilding.unrestForBuilding * levelsBought * 0.5);
        }
        // Quest progress is reported with the current level even when no level was bought.
        GetQuestManager().ProgressQuest(QuestID.LevelUpVillager, GetVillagerLevel(), activeBuilding);
    }

    public void PurchaseVillagerLevel()
    {
        if (!IsMaxLevel() && CanAfford(ResourceID.Gold, GetVillagerCost()) == true)
        {
            if (ApplyCost(ResourceID.Gold, GetVillagerCost()))
            {
                SetVillagerLevel(GetVillagerLevel() + 1);
                GetQuestManager().ProgressQuest(QuestID.LevelUpVillager, GetVillagerLevel(), activeBuilding);
                // This check uses GetActiveBuilding(), not this villager's own building, to decide
                // whether the cottage tutorial step advances.
                if (GetActiveBuilding().GetEntityID() == EntityID.BuildingCottage)
                {
                    GetTutorialTextManager().ProgressTutorial(TutorialTextID.PressUpgradeVillager);
                }

                if (activeBuilding != null)
                {
                    IncreaseScore(activeBuilding.unrestForBuilding * 0.5);
                }
            }
        }
    }
}
