/*
 * Checks, without a running scene, how the game formats large numbers and durations and how
 * BuildingManager parses its comma-separated building file. Each test gets its component from
 * Make, which calls Engine.Reset first and then adds the component to a new GameObject. The
 * assembly attribute runs tests one at a time, since the tests in all these classes go through the
 * static engine and PlayerPrefs.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The number, time and building-file rules the game shows its values with.</summary>
public class RulesTests
{
    /// <summary>
    /// Every component in these tests comes from here, on a new GameObject named after the
    /// component's type.
    /// </summary>
    static T Make<T>() where T : Component
    {
        Engine.Reset();
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void NiceNumbersGetSuffixesSignsAndRoundDown()
    {
        GameClass game = Make<GameClass>();
        // Below a thousand the fraction is dropped, not rounded, so 999.9 gives 999. From a
        // thousand up, digits are grouped with commas.
        Assert.Equal("999", game.ConvertNumberToNiceNumber(999.9));
        Assert.Equal("1,234", game.ConvertNumberToNiceNumber(1234));
        Assert.Equal("1.5 Mill", game.ConvertNumberToNiceNumber(1500000));
        // Without the flag, 1.99 million rounds to 2.0. With true it is cut to 1.9, so the second
        // argument truncates the one shown decimal.
        Assert.Equal("2.0 Mill", game.ConvertNumberToNiceNumber(1990000));
        Assert.Equal("1.9 Mill", game.ConvertNumberToNiceNumber(1990000, true));
        // 2.5e11 is 250 of the billion suffix. With three digits before the point no decimal is
        // shown, unlike the 1.5 above.
        Assert.Equal("250 Bill", game.ConvertNumberToNiceNumber(2.5e11));
        Assert.Equal("1.0 Trev", game.ConvertNumberToNiceNumber(1e72));
        // Negative values keep the minus sign in front, both on grouped digits and on suffixed
        // values.
        Assert.Equal("-2,500", game.ConvertNumberToNiceNumber(-2500));
        Assert.Equal("-3.0 Trill", game.ConvertNumberToNiceNumber(-3e12));
    }

    [Fact]
    public void TimesShowDaysHoursMinutesAndSecondsWhenAsked()
    {
        // A GameManager is stored as a GameClass here, so it derives from GameClass and these
        // helpers are inherited.
        GameClass game = Make<GameManager>();
        // 90061 is 86400 + 3600 + 60 + 1, so every unit shows. For 3725 without the flag the 5
        // seconds are left off. Zero prints "---" rather than "0s".
        Assert.Equal("1d1h1m1s", game.ConvertIntToTime(90061, true));
        Assert.Equal("1h2m", game.ConvertIntToTime(3725, false));
        Assert.Equal("45s", game.ConvertIntToTime(45, true));
        Assert.Equal("---", game.ConvertIntToTime(0, true));
    }

    /// <summary>
    /// The sixteen columns the reader expects. A file whose first line differs is not read, as the
    /// header test below shows.
    /// </summary>
    const string Header = "Name,NameBefore,DescBefore,NameAfter,DescAfter,Cost1,Cost2,Cost3,Cost4,BaseGoldTap1,BaseGoldTap2,BaseGoldTap3,BaseGoldTap4,BaseGoldTap5,UnrestPerBuilding,UnrestPerSec";

    /// <summary>
    /// Lines are joined with \r\n, so the parser must cope with carriage returns at the ends of
    /// rows.
    /// </summary>
    static BuildingManager Read(params string[] lines)
    {
        BuildingManager manager = Make<BuildingManager>();
        manager.mainTextFile = new TextAsset(string.Join("\r\n", lines));
        manager.ReadFile();
        return manager;
    }

    [Fact]
    public void BuildingRowsKeepQuotedCommasAndOptionalColumns()
    {
        // The file's decimal points are read the same on a phone whose numbers use decimal commas.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Only ReadFile runs under the German culture. The finally puts the old culture back even
        // if parsing throws, so later tests are not affected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        BuildingManager manager;
        try
        {
            manager = Read(Header,
                "BuildingCottage,Hut,\"Small, old\",Cottage,Nice,10,20,,,1,2,3,4,5,1.5,0.5",
                "BuildingWeavers,Loom,Cloth,Weavers,Fine cloth,100,,,,,,,,,2,1");
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal("Small, old", manager.getDescBefore("BuildingCottage"));
        Assert.Equal("Cottage", manager.getNameAfter("BuildingCottage"));
        // Blank cost columns are left out, not read as zero, so "10,20,," gives a two-entry array.
        Assert.Equal(new double[] { 10, 20 }, manager.getCost("BuildingCottage"));
        Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, manager.getBaseGoldTap("BuildingCottage"));
        Assert.Equal(0.5, manager.getUnrestPerSec("BuildingCottage"));
        // With one cost and all five tap columns blank, the counts are 1 and 0.
        Assert.Equal(1, manager.getCostCount("BuildingWeavers"));
        Assert.Equal(0, manager.getBaseGoldTapCount("BuildingWeavers"));
        // An ID with no row gives an empty string, not null.
        Assert.Equal(string.Empty, manager.getNameBefore("BuildingUnknown"));
    }

    [Fact]
    public void BadHeaderShortRowOrDuplicateStopsTheRead()
    {
        // A header with only two columns means no building is stored at all.
        Assert.Empty(Read("Name,Cost", "BuildingCottage,10").buildings);

        // The short Weavers row ends the read, and the Cottage row read before it is kept.
        BuildingManager shortRow = Read(Header, "BuildingCottage,Hut,Old,Cottage,Nice,10,,,,,,,,,1,1", "BuildingWeavers,Loom,1");
        Assert.Single(shortRow.buildings);

        BuildingManager duplicate = Read(Header,
            "BuildingCottage,Hut,Old,Cottage,Nice,10,,,,,,,,,1,1",
            "BuildingCottage,Other,Old,Other,Nice,99,,,,,,,,,1,1",
            "BuildingWeavers,Loom,Cloth,Weavers,Fine,100,,,,,,,,,2,1");
        // The first Cottage row wins. The duplicate also stops the read, so the valid Weavers row
        // after it is never stored.
        Assert.Equal("Hut", duplicate.getNameBefore("BuildingCottage"));
        Assert.False(duplicate.buildings.ContainsKey("BuildingWeavers"));
    }
}
