/*
 * Checks game rules through the same text commands a player would use: each test starts a game
 * with Play.start or Play.startGame, sends "type" and "tap" commands, and compares the rows that
 * Play.screen returns or the frame names on digits, letters and buttons. The tests share the
 * engine's static state, so each one rebuilds the scene first. Several tests fix the answer by
 * writing game.word directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Deals an English game and then overwrites its word, so the expected tile colours can be
    /// worked out by hand.
    /// </summary>
    private static Game startWord(string word)
    {
        Game game = Play.startGame();
        game.word = word;
        return game;
    }

    [Fact]
    public void eachLetterOfTheWordIsUsedOnceAndAGreenIsNotCountedAgain()
    {
        startWord("tiles");
        // For "eerie" against "tiles", the first e takes the word's only e, so the later two e
        // show blue; i is in the word but in another place, so it shows yellow.
        Assert.Equal("yellow/e blue/e blue/r yellow/i blue/e", Play.screen("type eerie")[0]);
        // The s in the last place is green and uses up the word's one s, so the four s before it
        // stay blue even though they come first.
        Assert.Equal("blue/s blue/s blue/s blue/s green/s", Play.screen("type sssss")[1]);
    }

    [Fact]
    public void theCursorSkipsTheGreensCarriedOver()
    {
        startWord("tiles");
        Play.screen("type tbbeb");
        // The greens t and e from the first line stay in place, so "il" fills the second and third
        // places and the cursor lands on the fifth.
        Assert.Equal("green/t grey/i grey/l green/e grey/cursor star", Play.screen("type il")[1]);
        // The one typed s completes the line as "tiles", which wins.
        Assert.Equal("wonEn", Play.screen("type s")[0]);
    }

    [Fact]
    public void hintsAreRefusedBelowTheirCostAndCostNothingThen()
    {
        Game game = startWord("tiles");
        Play.screen("type bbbbb");
        Play.screen("type bbbbb");
        Play.screen("type tiles");
        Play.screen("tap ButtonNext");
        string word = game.word;
        // Two wrong lines and then the word leave three stars, which is below NewWord's cost, so
        // the word stays the same.
        Play.screen("tap NewWord");
        Assert.Equal(word, game.word);
        Assert.Equal("3", Play.number(game.scoreStarsGo));
        Play.screen("tap Letter");
        // The first Letter tap reveals one letter and takes the stars from 3 to 1. The second tap,
        // with 1 star left, is below the cost of 2, so it reveals nothing and takes nothing.
        Assert.Equal("green/" + word[0] + " grey/cursor grey grey grey star", Play.screen("tap Letter")[0]);
        Assert.Equal("1", Play.number(game.scoreStarsGo));
    }

    [Fact]
    public void numbersShowOneZeroForZeroAndBelowAndAlignAroundTheirOrigin()
    {
        Game game = Play.start();
        foreach( int value in new[] { 0, -7 } ) {
            GameObject holder = new GameObject("Number");
            Number.setValue(value, game.digitPrefab, holder, Number.Alignment.Left, 1);
            Assert.Equal("0", Play.number(holder));
        }
        GameObject centred = new GameObject("Centred"), right = new GameObject("Right");
        Number.setValue(17, game.digitPrefab, centred, Number.Alignment.Center, 1);
        Number.setValue(17, game.digitPrefab, right, Number.Alignment.Right, 1);
        // At scale 1 the digits sit 3 apart, and Right places the pair 3 further left than Center.
        Assert.Equal(new[] { -1.75f, 1.25f }, digitCentres(centred));
        Assert.Equal(new[] { -4.75f, -1.75f }, digitCentres(right));
        GameObject halved = new GameObject("Halved");
        Number.setValue(17, game.digitPrefab, halved, Number.Alignment.Center, 0.5f);
        // Scale 0.5 halves every position, so -1.75 becomes -0.875.
        Assert.Equal(new[] { -0.875f, 0.625f }, digitCentres(halved));
    }

    private static float[] digitCentres(GameObject holder) => Play.digits(holder).Select(t => t.position.x).ToArray();

    [Fact]
    public void preferencesKeepARecordPerLanguageAndReadAMissingLanguageAsEnglish()
    {
        // Play.start points PlayerPrefs at a new file, so no language is saved yet and it reads as
        // English.
        Play.start();
        Assert.Equal(Game.Language.En, Preferences.getLanguage());
        Preferences.setHiscore(Game.Language.Pl, 3);
        Assert.Equal(0, Preferences.getHiscore(Game.Language.En));
        Assert.Equal(3, Preferences.getHiscore(Game.Language.Pl));
    }

    private class Listener : MonoBehaviour
    {
        /// <summary>
        /// Records the messages that the button delivers, in the order they arrive.
        /// </summary>
        public readonly List<string> heard = new List<string>();

        private void on() => heard.Add("on");

        private void off() => heard.Add("off");
    }

    [Fact]
    public void aButtonSendsNothingWhenReleasedOffItAndAStateButtonFlips()
    {
        Play.start();
        GameObject english = Host.scene.First(o => o.name == "English");
        // Releasing over a different button than the one pressed sends nothing, so the window
        // stays on Language and English keeps its up frame.
        Player.touch(TouchPhase.Began, Player.find("English").Value);
        Player.touch(TouchPhase.Ended, Player.find("Polish").Value);
        Assert.Equal(Game.Window.Language, Camera.main.GetComponent<Game>().window);
        Assert.Equal("englishUp", Play.frame(english));

        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        Button button = english.GetComponent<Button>();
        button.eventObject = listener.gameObject;
        button.isState = true;
        button.eventMessage = "on";
        button.eventOffMessage = "off";
        // With isState set, the first tap sends the off message and the second sends the on
        // message.
        Play.screen("tap English");
        Play.screen("tap English");
        Assert.Equal(new[] { "off", "on" }, listener.heard);
    }

    [Fact]
    public void aFailedBannerRequestIsAskedAgainAndAMadeBannerIsOnlyShownAgain()
    {
        Play.start();
        int made = 0;
        System.Action count = () => made++;
        AdMobAndroidManager.receivedAdEvent += count;
        string unit = AdMobManager.AD_UNIT_ID;
        // With an empty unit id the first request fails. The restored id makes the next call try
        // again. After hiding, the third call only shows the banner already made, so the counter
        // stays at 1.
        AdMobManager.AD_UNIT_ID = "";
        AdMobManager.createBanner();
        AdMobManager.AD_UNIT_ID = unit;
        AdMobManager.createBanner();
        AdMobManager.hideBanner();
        AdMobManager.createBanner();
        AdMobAndroidManager.receivedAdEvent -= count;
        Assert.Equal(1, made);
        Assert.Equal("shown", AdMobAndroid.banner);
    }

    [Fact]
    public void lettersAndKeysShowTheirFrames()
    {
        Game game = Play.start();
        Letters.init();
        // Letters.init runs before any drawing. Each Polish letter with a mark draws its base
        // letter's frame with underscores added: ż gets two underscores where ź gets one.
        Assert.Equal(new[] { "a_", "l_", "z_", "z__" }, "ąłźż".Select(c => Play.frame(Letters.drawLetter(c, 0, 0, 0, game.letterPrefab, null).transform.GetComponentsInChildren<MeshFilter>()[0].gameObject)));
        Assert.Equal("sz__", Play.frame(Letters.createKey('ż', 0, 0, 0, 1, game.keyPrefab).transform.GetComponentsInChildren<TPMeshTextureEx>()[0].gameObject));
    }
}
