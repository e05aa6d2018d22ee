// The Main scene's world: the cities and their buildings, each named after its entity id, with the
// villagers, levels and conversation entities the building code reads. Names, costs and unrest come
// from src/Data/Buildings.csv (one row per building).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    static City timeWarp, city1, noman1, city2, city3;
    static Wasteland wastelands;

    /// <summary>A city at x: its buildings follow it, 12 units apart.</summary>
    static T City<T>(EntityID id, CityID cityID, string name, float x, bool major, bool travellable = true) where T : City
    {
        T city = Kit.Add<T>(id.ToString(), world).At(x, 0);
        city.entityID = id;
        city.cityID = cityID;
        city.entityName = city.startCityName = city.endCityName = name;
        city.startCityDesc = "The people of " + name + " wait for a leader.";
        city.endCityDesc = name + " is yours.";
        city.majorCity = major;
        city.isTravellable = travellable;
        city.dominationModifier = major ? 50 : 0;
        city.cityMusic = new AudioClip { name = name + " music" };
        city.startCityIcon = Art(name + " icon");
        city.endCityIcon = Art(name + " icon complete");
        cities.Add(city);
        cityBuildings[city] = new List<BuildingEntity>();
        return city;
    }

    static City City(EntityID id, CityID cityID, string name, float x, bool major, bool travellable = true)
    {
        return City<City>(id, cityID, name, x, major, travellable);
    }

    /// <summary>A building at the end of the city, with one state object per level.</summary>
    static T Building<T>(City city, EntityID id, int levels) where T : BuildingEntity
    {
        List<BuildingEntity> list = cityBuildings[city];
        T b = Made<T>(id, city, levels).At(list.Count * 12, 0);
        list.Add(b);
        return b;
    }

    /// <summary>A building under the parent, with one state object per level.</summary>
    static T Made<T>(EntityID id, Component parent, int levels) where T : BuildingEntity
    {
        T b = Kit.Add<T>(id.ToString(), parent);
        b.entityID = id;
        b.buildingState = Enumerable.Range(0, levels).Select(i => Kit.Add<Transform>("Level" + i, b)).ToArray();
        b.entityIcon = Icons(id + "Icon", levels);
        b.iconForChoiceBuildings = Art(id + "Choice");
        b.animator = b.gameObject.AddComponent<Animator>();
        return b;
    }

    /// <summary>A villager who stands by a building and speaks as Villager1.</summary>
    static Villager Villager(BuildingEntity building, string name, int gambler = 0)
    {
        Villager v = Kit.Add<Villager>(name, building).At(-2, -1);
        v.gameObject.AddComponent<AudioSource>();
        v.villagerName = name;
        v.villagerSprite = Art(name);
        v.villagerBonus = gambler;
        return v;
    }

    /// <summary>The three other villagers (Villager2 to Villager4) around a building.</summary>
    static void Others(BuildingEntity building)
    {
        building.initialOtherVillagers = Enumerable.Range(2, 3).Select(i => Kit.Add<ConversationEntity>("Villager" + i, building).At(i, -1)).ToArray();
        building.laterOtherVillagers = building.initialOtherVillagers;
    }

    /// <summary>A gold building with a villager before and after its revolution.</summary>
    static GoldGenBuildingEntity Gold(City city, EntityID id, int levels, string villager)
    {
        GoldGenBuildingEntity b = Building<GoldGenBuildingEntity>(city, id, levels);
        b.baseGoldPerTap = new double[System.Math.Max(5, levels + 1)];
        return Folk(b, villager, 1);
    }

    /// <summary>A villager before the revolution and one after it, with the three others.</summary>
    static T Folk<T>(T building, string name, int gambler = 0) where T : BuildingEntity
    {
        building.initialVillager = Villager(building, "Poor " + name);
        building.laterVillager = Villager(building, name, gambler);
        Others(building);
        return building;
    }

    static void World()
    {
        buildings.coinSystem = Kit.Prefab(Kit.Add<ParticleSystem>("coinSystem", buildings));
        buildings.buildingOverlay = Kit.Add<BuildingOverlay>(world);

        timeWarp = City(EntityID.CityTimeWarp, CityID.TimeWarp, "The Future", -200, false, false);
        timeWarp.resets = false;
        TravelBuilding portal = Building<TravelBuilding>(timeWarp, EntityID.BuildingTimeWarpPortal, 1);
        portal.moveLocation = EntityID.BuildingCottage;
        Others(portal);
        ResearchBuilding alien = Building<ResearchBuilding>(timeWarp, EntityID.BuildingRedAlien, 1);
        alien.cutscene = true;
        Others(alien);

        city1 = City(EntityID.City1, CityID.City1, "Hamlet", 0, true);
        buildings.startCity = city1;
        buildings.startBuilding = Gold(city1, EntityID.BuildingCottage, 3, "Farmer");
        Gold(city1, EntityID.BuildingWeavers, 3, "Weaver");
        Gold(city1, EntityID.BuildingRecruiters, 3, "Recruiter");
        Gold(city1, EntityID.BuildingWindmill, 3, "Miller");
        Gold(city1, EntityID.BuildingTavern, 5, "Innkeeper");

        noman1 = City(EntityID.CityNoman1, CityID.Noman1, "No Man's Land", 100, false);
        city2 = City(EntityID.City2, CityID.City2, "Town", 200, true);
        city3 = City(EntityID.City3, CityID.City3, "Capital", 300, true);
        wastelands = City<Wasteland>(EntityID.CityWastelands, CityID.Wastelands, "Wastelands", 400, false, false);

        Combat();
        Economy();
        Meta();
        Frontier();
    }

    static partial void Meta();
    static partial void Frontier();

    /// <summary>Keeps the cities that hold buildings, each linked to the next one along the road.</summary>
    static void LinkCities()
    {
        cities.RemoveAll(c => cityBuildings[c].Count == 0);
        List<City> road = cities.Where(c => c != timeWarp).ToList();
        for (int i = 0; i + 1 < road.Count; i++)
        {
            road[i].nextCity = road[i + 1];
            road[i + 1].previousCity = road[i];
        }
    }
}
