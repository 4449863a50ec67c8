/*
 * Plays the game end to end through a text host. Program.Start boots it, Program.Command runs one
 * typed command at a time, and the `show` dump is read with plain string and regex checks. Some
 * tests also use FindObjectOfType to read or seed fields on live components. Parallel runs are off
 * for the assembly because every test swaps the process-wide console writers and relies on static
 * ad counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game from a fresh start through the example host, typing its
/// commands and reading what `show` prints.</summary>
public class GameTests
{
    /// <summary>
    /// Grants a shield, loads level 1 and raises the atmosphere, so tests that wait many seconds
    /// still find the game running and can watch asteroids, coins and explosions.
    /// </summary>
    static readonly string[] ShieldedGame =
        { "click ChangeScene.GiveShield", "click ChangeScene.GoToScene 1", "click AtmospehreScript.CallAtmosphere" };

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one; output goes to
    /// TextWriter.Null first so start-up text does not land in the StringWriter a previous test
    /// left on Console.Out.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(TextWriter.Null);
        Program.Start();
    }

    /// <summary>
    /// Returns only what these commands print, because each call installs a fresh writer; that
    /// writer stays installed until the next Play or the next test.
    /// </summary>
    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands) Program.Command(command);
        return output.ToString();
    }

    static string Show() => Play("show");

    /// <summary>
    /// Group 1 and group 2 capture the x and y texts, e.g. "object coin(Clone) at (1.50, -2.00,
    /// 0.00)" gives "1.50" and "-2.00"; the name is escaped so "(Clone)" matches literally.
    /// </summary>
    static MatchCollection Objects(string screen, string name) =>
        Regex.Matches(screen, $@"object {Regex.Escape(name)} at \((\S+), (\S+),.*");

    static GameController Game() => UnityEngine.Object.FindObjectOfType<GameController>();

    [Fact]
    public void MenuOpensScenesAndTheWebSite()
    {
        // GoURL prints "open " followed by its argument instead of opening anything.
        Assert.Contains("open example.org", Play("click ChangeScene.GoURL example.org"));
        Play("click ChangeScene.GoToScene 6");
        Assert.StartsWith("level 6", Show());
        // Opened from the menu, the shop's Back leads to level 0; the next test shows it leads to
        // level 3 when the planets opened it.
        Play("click ChangeScene.GoBack");
        Assert.StartsWith("level 0", Show());
    }

    [Fact]
    public void BackFromTheShopReturnsToThePlanetsWhenTheyOpenedIt()
    {
        Play("click ChangeScene.GoToScene 3", "click ChangeScene.GoToScene 6", "click ChangeScene.GoBack");
        Assert.StartsWith("level 3", Show());
    }

    [Fact]
    public void VolumeIsSavedRestoredAndSetOnTheGameSounds()
    {
        // The volume is set on the menu slider before level 1 loads, so the checks show the value
        // was saved and carried into the new level.
        Play("slide 0.4", "click ChangeScene.GoToScene 1");
        var screen = Show();
        Assert.Contains("pref Volume = 0.4", screen);
        // Exactly three sound lines in level 1 must carry the saved volume.
        Assert.Equal(3, Regex.Matches(screen, "audio .* volume 0.4").Count);
        Assert.Equal(0.4f, UnityEngine.Object.FindObjectOfType<ChangeScene>().slider.value);
    }

    [Fact]
    public void DifficultyIsSavedAndMovesTheEarthMarker()
    {
        // Hard is stored as 2, and the Earth marker moves to x = 3.
        Play("click Dificuldade.Hard");
        var screen = Show();
        Assert.Contains("pref Dificuldade = 2", screen);
        Assert.Contains("object Dificuldade.Earth at (3.00, 0.00, 0.00)", screen);
    }

    [Fact]
    public void AsteroidsFlyInPairsToTheCentreAndCoinsComeInPairs()
    {
        Play(ShieldedGame);
        // After 2.5 s one asteroid must be above the centre (y from 0 to 5.5) and one below (y
        // from -6.5 to 0).
        Play("wait 2.5");
        var heights = Objects(Show(), "asteroid(Clone)").Select(m => float.Parse(m.Groups[2].Value)).ToArray();
        Assert.Equal(2, heights.Length);
        Assert.InRange(heights.Max(), 0f, 5.5f);
        Assert.InRange(heights.Min(), -6.5f, 0f);
        // By 14.5 s in total, two coins are on screen.
        Play("wait 12");
        Assert.Equal(2, Objects(Show(), "coin(Clone)").Count);
    }

    /// <summary>
    /// Each row gives the asteroid pairs per wave and the starting gap in seconds for that
    /// difficulty.
    /// </summary>
    [Theory]
    [InlineData("Easy", 10, 2.2f)]
    [InlineData("Medium", 10, 1.7f)]
    [InlineData("Hard", 15, 1.0f)]
    public void WaveSizeAndGapFollowTheDifficulty(string difficulty, int pairs, float gap)
    {
        Play($"click Dificuldade.{difficulty}", "click ChangeScene.GoToScene 1");
        Assert.Equal(pairs, Game().hazardCount);
        Assert.Equal(gap, Game().delayTime);
    }

    [Fact]
    public void TheGapShrinksAfterItsDelayDownToItsFloor()
    {
        Play(ShieldedGame);
        Play("wait 10.5");
        // Easy starts at 2.2 and is 2.1 after 10.5 s, one step of 0.1; the precision argument
        // rounds to three places, so the float 2.1f read as 2.0999999 still equals 2.1.
        Assert.Equal(2.1, Game().delayTime, 3);
        // Difficulty is chosen on the menu, and loading level 1 again picks it up: Hard starts at
        // 1.0 and is 0.9 after 15.5 s.
        Play("click ChangeScene.GoToScene 0", "click Dificuldade.Hard");
        Play(ShieldedGame);
        Play("wait 15.5");
        Assert.Equal(0.9, Game().delayTime, 3);
        Play(ShieldedGame);
        // Seeding 0.7 after the level starts shows the gap shrinks no further once it is there.
        Game().delayTime = 0.7f;
        Play("wait 15.5");
        Assert.Equal(0.7, Game().delayTime, 3);
    }

    [Fact]
    public void TheBallSmashesAsteroidsAndCatchesCoins()
    {
        Play(ShieldedGame);
        // The ball is parked at (0, 6) in the upper asteroid's path; each coin is then caught by
        // dragging onto the position read from the screen, with 0.1 s for the hit to register.
        Play("drag 0 6", "wait 14.5");
        foreach (Match coin in Objects(Show(), "coin(Clone)"))
            Play($"drag {coin.Groups[1]} {coin.Groups[2]}", "wait 0.1");
        var screen = Show();
        // The explosion sits where the ball met the asteroid, and two caught coins give score 2
        // and 2 saved coins.
        Assert.Contains("object HitDestroy.explosion(Clone) at (0.00, 6.00, 0.00)", screen);
        Assert.Matches("pref HighScore = [1-9]", screen);
        Assert.Contains("text HitDestroy.Score: 2", screen);
        Assert.Contains("pref Coin = 2", screen);
        Assert.Contains("audio HitDestroy.CoinSound volume 0 played", screen);

        // With the centre moved to (0, 1), a drag to (0, 9) is 8 away, and the ball stops 6 from
        // the centre at (0, 7).
        UnityEngine.Object.FindObjectOfType<BallControl>().circleCentre = new UnityEngine.Vector3(0, 1, 0);
        Play("drag 0 9", "wait 0.1");
        Assert.Contains("object Ball at (0.00, 7.00, 0.00)", Show());
    }

    [Fact]
    public void EachHitTakesAMarkerAndTheThirdEndsTheGame()
    {
        // Errors are captured so the test can show that play after game over writes nothing to
        // stderr.
        var errors = new StringWriter();
        Console.SetError(errors);
        Play("click ChangeScene.GoToScene 1", "wait 5.3");
        var screen = Show();
        // Without a shield the first hit by 5.3 s removes life1 and leaves life2.
        Assert.DoesNotContain("object LoseLife.life1 ", screen);
        Assert.Contains("object LoseLife.life2 ", screen);
        Play("wait 3.5");
        screen = Show();
        Assert.DoesNotContain("object LoseLife.life3 ", screen);
        Assert.Contains("canvas LoseLife.DeadCanvas", screen);
        Assert.DoesNotContain("canvas LoseLife.DefautCanvas", screen);
        Assert.DoesNotContain("canvas LoseLife.NewHS", screen);
        // Five more seconds leave the screen unchanged, so nothing moves after game over.
        Play("wait 5");
        Assert.Equal(screen, Show());
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void HardAllowsAFourthHitAndABeatenHighScoreShowsItsCanvas()
    {
        // On Hard three hits by 8.2 s remove life3 but keep life4, and the game goes on; the ball
        // at (0, 6) earns score, so the final screen shows the new high-score canvas.
        Play("click Dificuldade.Hard", "click ChangeScene.GoToScene 1", "drag 0 6", "wait 8.2");
        var screen = Show();
        Assert.DoesNotContain("object LoseLife.life3 ", screen);
        Assert.Contains("object LoseLife.life4 ", screen);
        Assert.DoesNotContain("canvas LoseLife.DeadCanvas", screen);
        Play("wait 1.3");
        screen = Show();
        Assert.DoesNotContain("object LoseLife.life4 ", screen);
        Assert.Contains("canvas LoseLife.DeadCanvas", screen);
        Assert.Contains("canvas LoseLife.NewHS", screen);
    }

    [Fact]
    public void AnOwnedShieldRaisesTheAtmosphereForTwentySeconds()
    {
        // Without a shield the atmosphere button is not shown at all.
        Play("click ChangeScene.GoToScene 1", "wait 0.1");
        Assert.DoesNotContain("atmosphereButton", Show());
        Play("click ChangeScene.GiveShield", "wait 0.1");
        Assert.Contains("object AtmospehreScript.atmosphereButton ", Show());
        // At 16.9 s after the call the collider is still up, the button is hidden, the shield
        // count has fallen to 0, no life is lost and asteroids have been counted.
        Play("click AtmospehreScript.CallAtmosphere", "wait 16.9");
        var screen = Show();
        Assert.Contains("object AtmospehreScript.AtmosphereCollider ", screen);
        Assert.DoesNotContain("atmosphereButton", screen);
        Assert.Contains("pref SimpleShield = 0", screen);
        Assert.Contains("object LoseLife.life1 ", screen);
        Assert.Matches("text HitDestroy.NumberAsteroids: [1-9]", screen);
        // Eight samples 0.35 s apart, 17.25 s to 19.7 s after the call, must catch the atmosphere
        // image at alpha 0 and at 255.
        var alphas = Enumerable.Range(0, 8)
            .Select(_ => Regex.Match(Play("wait 0.35", "show"), @"image AtmospehreScript.Atmosphere RGBA\(.*, (\S+)\)").Groups[1].Value)
            .ToList();
        Assert.Contains("0.000", alphas);
        Assert.Contains("255.000", alphas);
        // At about 20.2 s both the image and the collider are gone.
        Play("wait 0.5");
        screen = Show();
        Assert.DoesNotContain("image AtmospehreScript.Atmosphere", screen);
        Assert.DoesNotContain("object AtmospehreScript.AtmosphereCollider", screen);
        // A newly granted shield can raise the atmosphere again after the first one ends.
        Play("click ChangeScene.GiveShield", "click AtmospehreScript.CallAtmosphere", "wait 1");
        Assert.Contains("object AtmospehreScript.AtmosphereCollider ", Show());
    }

    [Fact]
    public void ExplosionsClearThemselvesAfterTenSeconds()
    {
        Play(ShieldedGame);
        Play("wait 5.5");
        // Whole lines are kept, positions included, so the same two explosions are followed rather
        // than any later ones.
        var explosions = Objects(Show(), "atmosphereCollision.explosion(Clone)").Select(m => m.Value).ToList();
        Assert.Equal(2, explosions.Count);
        // Still present 14 s into play, gone by 15.3 s.
        Play("wait 8.5");
        var screen = Show();
        Assert.All(explosions, explosion => Assert.Contains(explosion, screen));
        Play("wait 1.3");
        screen = Show();
        Assert.All(explosions, explosion => Assert.DoesNotContain(explosion, screen));
    }

    [Fact]
    public void ThePlanetScreenShowsOneWorldAndPaintsLockedOnesDark()
    {
        // GiveCoins yields 38 coins; Water costs 10, leaving 28. Returning to scene 3 and choosing
        // Water shows a single world.
        Play("click ChangeScene.GiveCoins", "click ChangeScene.GoToScene 3", "click UnlockWorld.UnlockWater",
            "click ChangeScene.GoToScene 3", "click ChoosePlanet.Water", "wait 0.1");
        var screen = Show();
        Assert.Single(Regex.Matches(screen, "object ChoosePlanet.Worlds"));
        Assert.Contains("object ChoosePlanet.Worlds.Water ", screen);
        Assert.Contains("image UnlockWorld.playWater", screen);
        Assert.Contains("text UnlockWorld.PlayWater", screen);
        Assert.DoesNotContain("object UnlockWorld.CanvasDisappearWater", screen);
        Assert.Contains("text ChoosePlanet.NumberCoins: 28", screen);
        // Unlocked Water keeps its colour while locked Mars is painted near black.
        Assert.Contains("renderer ChoosePlanet.Worlds.Water: RGBA(0.100, 0.400, 0.900, 1.000)", screen);
        Assert.Contains("renderer ChoosePlanet.Worlds.Mars: RGBA(0.050, 0.050, 0.050, 1.000)", screen);
        // Choosing Mars shows only Mars, which stays locked; coins rise from 28 to 66.
        Play("click ChoosePlanet.Mars", "click ChangeScene.GiveCoins", "wait 0.8");
        screen = Show();
        Assert.Single(Regex.Matches(screen, "object ChoosePlanet.Worlds"));
        Assert.Contains("object ChoosePlanet.Worlds.Mars ", screen);
        Assert.DoesNotContain("image UnlockWorld.playMars", screen);
        Assert.Contains("text ChoosePlanet.NumberCoins: 66", screen);
    }

    [Fact]
    public void BuyingAWorldTakesItsPriceOrOpensTheShop()
    {
        // Mars costs 28, so 38 leaves 10.
        Play("click ChangeScene.GiveCoins", "click ChangeScene.GoToScene 3", "click UnlockWorld.unlockMars");
        var screen = Show();
        Assert.Contains("pref Coin = 10", screen);
        Assert.Contains("pref MarsWorld = 1", screen);
        Assert.Contains("image UnlockWorld.playMars", screen);
        Assert.Contains("text UnlockWorld.PLayMars", screen);
        Assert.DoesNotContain("object UnlockWorld.CanvasDisappearMars ", screen);
        // With 10 coins Gold is refused: the shop opens, Gold is recorded as the unaffordable
        // world and no Gold unlock is saved.
        Play("click UnlockWorld.unlockGold");
        screen = Show();
        Assert.StartsWith("level 6", screen);
        Assert.Contains("pref WorldNoCoin = Gold", screen);
        Assert.DoesNotContain("GoldWorld", screen);
    }

    [Fact]
    public void AWorldUnlocksAtExactlyItsPriceButNotOneCoinShort()
    {
        // After Water, 28 coins are left: too few for Moon, but exactly Mars's price, leaving 0.
        Play("click ChangeScene.GiveCoins", "click ChangeScene.GoToScene 3", "click UnlockWorld.UnlockWater", "click UnlockWorld.unlockMoon");
        var screen = Show();
        Assert.Contains("pref WorldNoCoin = Moon", screen);
        Assert.DoesNotContain("MoonWorld", screen);
        Play("click ChangeScene.GoToScene 3", "click UnlockWorld.unlockMars");
        screen = Show();
        Assert.Contains("pref MarsWorld = 1", screen);
        Assert.Contains("pref Coin = 0", screen);
    }

    [Fact]
    public void TheShopSellsShields()
    {
        // 38 coins buy the 20-coin shield, leaving 18, too few for the advanced one; another 38
        // make 56, and the advanced shield costs 50, leaving 6.
        Play("click ChangeScene.GoToScene 6", "click ChangeScene.GiveCoins", "click BuyShield.BuyShieldBtn", "click BuyShield.BuyAdvancedShieldBtn");
        var screen = Show();
        Assert.Contains("pref SimpleShield = 1", screen);
        Assert.Contains("pref Coin = 18", screen);
        Assert.DoesNotContain("AdvancedShield", screen);
        Play("click ChangeScene.GiveCoins", "click BuyShield.BuyAdvancedShieldBtn", "wait 0.1");
        screen = Show();
        Assert.Contains("pref AdvancedShield = 1", screen);
        Assert.Contains("text BuyShield.TextCoins: 6", screen);
    }

    [Fact]
    public void AShieldShortOfCoinsOrOwnedRaisesAPanelThatDisappearCloses()
    {
        // With no coins, buying raises the no-coins panel and saves no shield.
        Play("click ChangeScene.GoToScene 6", "click BuyShield.BuyShieldBtn");
        var screen = Show();
        Assert.Contains("image BuyShield.NoCoins", screen);
        Assert.Contains("text BuyShield.noCoinsTxt", screen);
        Assert.DoesNotContain("SimpleShield", screen);
        // With coins but already owning a shield, the attention panel appears instead and the 38
        // coins stay untouched.
        Play("click ChangeScene.Disappear", "click ChangeScene.GiveCoins", "click ChangeScene.GiveShield", "click BuyShield.BuyShieldBtn");
        screen = Show();
        Assert.DoesNotContain("image BuyShield.NoCoins", screen);
        Assert.Contains("image BuyShield.BgAttention", screen);
        Assert.Contains("text BuyShield.TxtAttention", screen);
        Assert.Contains("pref Coin = 38", screen);
        Play("click ChangeScene.Disappear");
        Assert.DoesNotContain("image BuyShield.BgAttention", Show());
    }

    [Fact]
    public void AnAdComesOnTheFifthGameAndAFiveCoinRewardOnTheSeventh()
    {
        // The counters are static, so they are reset here and the award threshold set to 7 so
        // counting begins with this test's first load.
        AdsManager.ResetCounter();
        AdsManager.counterForAdsAward = 7;
        var output = Play(Enumerable.Repeat("click ChangeScene.GoToScene 1", 7).Prepend("click ChangeScene.GiveCoins").ToArray());
        // Multiline anchors match only a bare "ad shown" line, not the rewarded "ad shown:
        // rewardedVideo".
        Assert.Single(Regex.Matches(output, "^ad shown$", RegexOptions.Multiline));
        Assert.Contains("image AdsManager.FreeCoinsBtn", Show());
        Assert.Contains("ad shown: rewardedVideo", Play("click AdsManager.ShowAwardAd rewardedVideo"));
        var screen = Show();
        Assert.StartsWith("level 1", screen);
        // 38 from GiveCoins plus the 5-coin reward make 43; the button is hidden after use, and
        // the current level stays loaded.
        Assert.Contains("pref Coin = 43", screen);
        Assert.DoesNotContain("image AdsManager.FreeCoinsBtn", screen);
    }

    [Fact]
    public void AdCountersStartAgainAfterEachAd()
    {
        AdsManager.ResetCounter();
        AdsManager.counterForAdsAward = 7;
        var ads = new List<int>();
        var rewards = new List<int>();
        // Fourteen loads show both counters restart after firing: ads on loads 5 and 10, rewards
        // on 7 and 14.
        for (int load = 1; load <= 14; load++)
        {
            // `show` is captured with the load so the same output shows both the ad line and the
            // reward button.
            var output = Play("click ChangeScene.GoToScene 1", "show");
            if (output.Contains("ad shown")) ads.Add(load);
            if (output.Contains("image AdsManager.FreeCoinsBtn")) rewards.Add(load);
        }
        Assert.Equal(new[] { 5, 10 }, ads);
        Assert.Equal(new[] { 7, 14 }, rewards);
    }
}
