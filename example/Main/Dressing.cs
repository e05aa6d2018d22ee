// The Main scene's dressing: the sky that changes with the camera's place (the future, the hamlet,
// the lands beyond) and the clouds that drift across the world. The camera and each city's music
// are set up with the managers and the cities.
using UnityEngine;

public static partial class MainScene
{
    static void Dressing()
    {
        SkyManager sky = buildings.skyManager = Kit.Add<SkyManager>(world);
        sky.skyPosition = new float[] { -100, 150, 1000 };
        sky.skyToShow = Icons("sky", 3);

        Cloud clouds = Kit.Add<Cloud>(world);
        clouds.holder = Kit.Add<Transform>("holder", clouds).At(0, 6);
        clouds.cloudTemplate = Kit.Prefab(Kit.Add<SpriteRenderer>("CloudTemplate", clouds)).transform;
        clouds.cloudTypes = Icons("cloud", 2);
        clouds.startPosition = -20;
        clouds.endPosition = 80;
        clouds.speed = 2;
    }
}
