/*
 * Calls the game's public methods directly instead of through clicks, and checks the story
 * commands by their log lines and scene state. It also covers the weighted lottery's pool and
 * chances, the random helpers, the text-tag builders, case-insensitive preset lookup and the
 * language getters' failure on an unknown language. Tests that need the scene start it with Game
 * and move time forward with Do. The others build ScriptableObjects with CreateInstance and never
 * load a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RedBlueGames.Tools.TextTyper;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The public calls that other code or the story makes, run directly.</summary>
public class CallTests
{
    [Fact]
    public void TheStoryCommandsReachTheMusicScreenRadioAndAchievements()
    {
        Game();
        var ink = Get<InkCommands>("InkCommands");
        Assert.Contains("paused", Log(ink.Silence));
        Assert.Contains("unpaused", Log(ink.UndoSilence));
        Assert.Contains("parameter Radio = 0", Log(ink.PlayRadio));
        Assert.True(Get<ParticleSystem>("Radio").isPlaying);

        ink.DarkenScreen();
        Do("wait 1.1");
        // After DarkenScreen and just over a second, the fade image should stand at alpha 200/255,
        // about 0.784. LighteenScreen brings it back to 0 in the same time.
        Assert.Equal(200f / 255f, Get<Image>("ScreenFade").color.a, 3);
        ink.LighteenScreen();
        Do("wait 1.1");
        Assert.Equal(0f, Get<Image>("ScreenFade").color.a, 3);

        // Locking first makes the next unlock a change of state, so the acquisition line is
        // logged.
        SteamAchievements.DEBUG_LockSteamAchievement(1);
        Assert.Contains("ACHIEVEMENT_01 acquired", Log(() => ink.SetAchievment(AchievementIndex.ACHIEVEMENT_01)));
        Assert.Contains("one-shot event:/SFX/SFX Cenario/moto", Log(ink.MotoSoundEffect));
    }

    [Fact]
    public void TheLotteryDrawsByWeight()
    {
        // With weight 5 on the only item, that item is the only possible result.
        var lottery = new Lottery<string>();
        lottery.AddToPool("a", 5f);
        Assert.Equal("a", lottery.GetResult());

        // Re-adding "a" with weight 0 must not duplicate it, so the order stays a, b. With a now
        // at weight 0, all fifty draws are expected to give b.
        lottery.AddToPool(new List<Tuple<string, float>> { Tuple.Create("b", 1f), Tuple.Create("a", 0f) });
        Assert.Equal(new[] { "a", "b" }, lottery.Itens);
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal("b", lottery.GetResult()));
        lottery.AddToPool("c", 3f);
        // The weights are now a 0, b 1 and c 3, for a total of 4. So c has 3/4 = 0.75 and index 1
        // (b) has 1/4 = 0.25.
        Assert.Equal(0.75f, lottery.GetItemChanceNormalized("c"));
        Assert.Equal(0.25f, lottery.GetItemChanceNormalized(1));

        // Index 3 is past the end of three items and "x" is not in the pool, so both calls are
        // expected to leave it unchanged.
        lottery.RemoveByIndex(3);
        lottery.RemoveFromPool("x");
        Assert.Equal(3, lottery.Itens.Count);
        lottery.RemoveFromPool("b");
        // Removing b leaves a, c, and index 0 then drops a.
        lottery.RemoveByIndex(0);
        Assert.Equal(new[] { "c" }, lottery.Itens);
        // -1 is returned for an absent item and for an out-of-range index alike.
        Assert.Equal(-1f, lottery.GetItemChance("a"));
        Assert.Equal(-1f, lottery.GetItemChanceByIndex(1));
        // Adding null is expected to be refused with a logged error rather than an exception.
        Assert.Contains("Lottery error", Log(() => lottery.AddToPool((string)null)));
    }

    [Fact]
    public void TheRandomHelpersAndTextTagsWork()
    {
        // A chance of 0 never passes and one above 1 always does.
        Assert.False(QDice.QuickPercentage(0f));
        Assert.True(QDice.QuickPercentage(1.01f));
        Assert.Equal(7, new List<int> { 7 }.GetRandom());
        Assert.Equal(7, new[] { 7 }.GetRandom());

        var numbers = Enumerable.Range(0, 20).ToList();
        var seen = new HashSet<string>();
        // Each shuffle must keep the same twenty numbers. Across the five shuffles at least two
        // orders must differ.
        for (var i = 0; i < 5; i++)
        {
            numbers.Shuffle();
            seen.Add(string.Join(",", numbers));
            Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
        }
        Assert.True(seen.Count > 1);

        var client = ScriptableObject.CreateInstance<ClientData>();
        var card = ScriptableObject.CreateInstance<TarotCardData>();
        client.validCards = new List<TarotCardData> { card };
        Assert.Same(card, client.GetRandomCard());

        // The alpha of 0.5 is left out: the tag carries six hex digits for the RGB alone.
        Assert.Equal("<color=#FF0000>x</color>", TMProUtilities.ColorText("x", new Color(1f, 0f, 0f, 0.5f)));
        Assert.Equal("<b>x</b>", TMProUtilities.BoldText("x"));
        Assert.Equal("<i>x</i>", TMProUtilities.ItalicText("x"));
        Assert.Equal("<s>x</s>", TMProUtilities.StrikethroughText("x"));
    }

    [Fact]
    public void ThePresetLibrariesFindANameInAnyCase()
    {
        var curves = ScriptableObject.CreateInstance<CurveLibrary>();
        curves.CurvePresets = new List<CurvePreset> { new CurvePreset { Name = "Wave" } };
        // Lookups ignore case. An absent name gives false from ContainsKey but throws from the
        // indexer.
        Assert.Same(curves.CurvePresets[0], curves["wAVE"]);
        Assert.False(curves.ContainsKey("Bounce"));
        Assert.Throws<KeyNotFoundException>(() => curves["Bounce"]);

        var shakes = ScriptableObject.CreateInstance<ShakeLibrary>();
        shakes.ShakePresets = new List<ShakePreset> { new ShakePreset { Name = "Light" } };
        Assert.Same(shakes.ShakePresets[0], shakes["LIGHT"]);
        Assert.True(shakes.ContainsKey("light"));
        Assert.Throws<KeyNotFoundException>(() => shakes["Heavy"]);
    }

    [Fact]
    public void TheReadmeHoldsSectionsOfHeadingTextAndLink()
    {
        var readme = ScriptableObject.CreateInstance<Readme>();
        readme.sections = new[] { new Readme.Section { heading = "Ink", text = "Story", linkText = "site", url = "https://example.org" } };
        Assert.Equal("site", readme.sections[0].linkText);
    }

    [Fact]
    public void TheLanguageGettersThrowForAnUnknownLanguage()
    {
        var option = new CardOptionInfo();
        var client = ScriptableObject.CreateInstance<ClientData>();
        // The test expects both getters to reject language value 2. The finally restores BR
        // because LanguageConfig is static and later tests share it.
        LanguageConfig.multilanguageObjects = null;
        LanguageConfig.SelectedLanguages = (Languages)2;
        try
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => option.text);
            Assert.Throws<ArgumentOutOfRangeException>(() => client.ClientName);
        }
        finally
        {
            LanguageConfig.SelectedLanguages = Languages.BR;
        }
    }
}
