/*
 * Tests drive the game the way the console host does: Play.start sets it up, and Play.screen or
 * Player's tap, touch and run push touches, keys and frames through Host. The checks then read the
 * printed rows, PlayerPrefs or objects in Host.scene. Rows come from Player.screen: top to bottom,
 * frames at one spot joined back to front with "/". Tests share static state (Host.scene,
 * Application.quitCalled, PlayerPrefs), so each test calls Play.start first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, through the scene that example/ builds and its commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void firstStartOpensTheLanguageWindowWhereBackQuits()
    {
        Play.start();
        // English sits at y -190 and Polish at -210, 20 units apart, well beyond screen's 3-unit
        // row grouping, so they come out as the first two rows in that order.
        Assert.Equal(new[] { "englishUp", "polishUp" }, Play.screen("wait 0").Take(2));
        Play.screen("back");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void choosingALanguageSavesItBuildsItsKeyboardAndOpensTheMenu()
    {
        Play.start();
        // Rows of the menu from top: the title at y 235, the monkey at 218, the record label and
        // its digits at 200 joined as "record 0", then Start at 180 and Language at 162.
        Assert.Equal(new[] { "titleEn", "monkey", "record 0", "startUp", "languageUp" }, Play.screen("tap English").Take(5));
        Assert.Equal(1, PlayerPrefs.GetInt(Preferences.LANGUAGE_KEY));
        // 7+7+7+5 gives 26 English keys, while the 8 x 4 Polish rows give 32.
        Assert.Equal(new[] { 7, 7, 7, 5 }, keyRows());
        Play.screen("tap Language");
        Assert.Equal("titlePl", Play.screen("tap Polish")[0]);
        Assert.Equal(2, PlayerPrefs.GetInt(Preferences.LANGUAGE_KEY));
        Assert.Equal(new[] { 8, 8, 8, 8 }, keyRows());
    }

    /// <summary>
    /// Groups by exact world y, so keys of one row must share the same float y; rows come in the
    /// order their first key appears in Host.scene.
    /// </summary>
    private static int[] keyRows() => Host.scene.Where(o => o.tag == "Key").GroupBy(o => o.transform.position.y).Select(row => row.Count()).ToArray();

    [Fact]
    public void aLaterStartOpensTheMenuInTheSavedLanguageWithTheRecord()
    {
        Game game = Play.start();
        Play.screen("tap Polish");
        Play.screen("tap Start");
        Play.win(game);
        // keepPrefs keeps the saved language and record, which the menu then shows as "record 1".
        Play.start(keepPrefs: true);
        Assert.Equal(new[] { "titlePl", "monkey", "record 1" }, Play.screen("wait 0").Take(3));
    }

    [Fact]
    public void theLanguageButtonGoesBackToTheLanguageWindow()
    {
        Play.start();
        Play.screen("tap English");
        Assert.Equal(new[] { "englishUp", "polishUp" }, Play.screen("tap Language").Take(2));
    }

    [Fact]
    public void startDealsAWordTileByTile()
    {
        Play.start();
        Play.screen("tap English");
        // Player.tap and run skip the five seconds that command adds, so the deal can be caught
        // halfway: tap's two frames plus run's five frames of 1/30 s leave one tile dealt.
        Player.tap("Start");
        Player.run(0.15f);
        string[] screen = Player.screen().Split('\n');
        Assert.Equal("grey star", screen[0]);
        Assert.Contains("sounds: audioKey, audioStartWord", screen);
        Player.run(0.1f);
        Assert.StartsWith("grey grey star", Player.screen());
        screen = Play.screen("wait 0");
        // The cursor frame is at z -3, in front of the tile at z 0, so it is listed after grey.
        Assert.Equal("grey/cursor grey grey grey grey star", screen[0]);
        // Row 5 is the y -3 line of the game window: the star counter, the two score holders and
        // the Letter and NewWord buttons.
        Assert.Equal("star 0 0 letterUp newWordUp", screen[5]);
        Assert.Contains("banner: shown", screen);
    }

    [Fact]
    public void typingAGuessChecksItAndDrawsTheNextLine()
    {
        Game game = Play.startGame();
        // A fixed answer makes the colours below predictable.
        game.word = "tiles";
        // Pressing a and releasing on b types b only.
        Assert.StartsWith("grey/b grey/cursor", Play.screen("slide a b")[0]);
        // Releasing off the keys at offKeys types nothing, so the line is unchanged.
        Assert.StartsWith("grey/b grey/cursor", Play.screen("slide c -")[0]);
        Player.touch(TouchPhase.Began, Player.find("d").Value);
        // Row 6 is the keyboard's top row; d shows its pressed frame while the touch is still
        // down.
        Assert.StartsWith("keyUp/sa keyUp/sb keyUp/sc keyDown/sd keyUp/se", Player.screen().Split('\n')[6]);
        Player.touch(TouchPhase.Ended, Player.find("d").Value);
        string[] screen = Play.screen("type ies");
        // Guess "bdies" against "tiles": b and d are not in the word (blue), i is in it but at
        // index 1, not 2 (yellow), and e and s match places 3 and 4 (green).
        Assert.Equal("blue/b blue/d yellow/i green/e green/s", screen[0]);
        // The next line carries over the green letters in their places, with the cursor back on
        // the first slot.
        Assert.Equal("grey/cursor grey grey green/e green/s star", screen[1]);
    }

    [Fact]
    public void winningAWordFliesTheStarsScoresAndShowsTheWonDialog()
    {
        Game game = Play.startGame();
        string word = game.word;
        Play.screen(Play.wrongLine(game));
        foreach( char letter in word ) {
            Player.tap(letter.ToString());
        }
        List<string> counted = new List<string> { "0" };
        // 150 frames make five seconds; each new value of the stars score is kept, so the
        // assertion shows it rising one by one to 4 as the stars land.
        for( int i = 0; i < 150; i++ ) {
            Host.runFrame(Player.FRAME);
            if( counted.Last() != Play.number(game.scoreStarsGo) ) {
                counted.Add(Play.number(game.scoreStarsGo));
            }
        }
        Assert.Equal(new[] { "0", "1", "2", "3", "4" }, counted);
        string[] screen = Play.screen("wait 0");
        Assert.Equal(new[] { "wonEn", "score 1", Play.inGreen(word), "record 1", "buttonNextUp" }, screen.Take(5));
        Assert.Equal(1, PlayerPrefs.GetInt(Preferences.RECORD_EN_KEY));
        screen = Play.screen("tap ButtonNext");
        Assert.Equal("grey/cursor grey grey grey grey star", screen[0]);
        // The star count 4 and score 1 carry over to the next word.
        Assert.Equal("star 4 1 letterUp newWordUp", screen[5]);
    }

    [Fact]
    public void losingDropsAStarALineAndNextStartsANewGameFromZero()
    {
        Game game = Play.afterAWin();
        string word = game.word, wrong = Play.wrongLine(game);
        for( int line = 0; line < 4; line++ ) {
            Assert.DoesNotContain("star", Play.screen(wrong)[line]);
        }
        string[] screen = Play.screen(wrong);
        Assert.Equal(new[] { "lostEn", "score 1", Play.inGreen(word), "record 1", "buttonNextUp" }, screen.Take(5));
        // After a loss, Next starts over with stars and score at 0.
        Assert.Equal("star 0 0 letterUp newWordUp", Play.screen("tap ButtonNext")[5]);
    }

    [Fact]
    public void revealingALetterFillsTheCursorSlotForTwoStars()
    {
        Game game = Play.afterAWin();
        Assert.StartsWith("green/" + game.word[0] + " grey/cursor", Play.screen("tap Letter")[0]);
        Assert.Equal("3", Play.number(game.scoreStarsGo));
    }

    [Fact]
    public void aNewWordIsDealtForFourStars()
    {
        Game game = Play.afterAWin();
        Play.screen(Play.wrongLine(game));
        string word = game.word;
        string[] screen = Play.screen("tap NewWord");
        Assert.NotEqual(word, game.word);
        Assert.Equal("grey/cursor grey grey grey grey star", screen[0]);
        Assert.Equal("1", Play.number(game.scoreStarsGo));
    }

    [Fact]
    public void backGoesFromTheGameToTheMenuAndFromTheMenuQuits()
    {
        Play.startGame();
        Assert.Equal("titleEn", Play.screen("back")[0]);
        Assert.False(Application.quitCalled);
        Play.screen("back");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void wordsComeWithoutRepeatsUntilTheListIsUsedUp()
    {
        foreach( Game.Language language in new[] { Game.Language.En, Game.Language.Pl } ) {
            string[] words = language == Game.Language.En ? Dictionary.wordsEn : Dictionary.wordsPl;
            Dictionary.init(language);
            for( int round = 0; round < 2; round++ ) {
                // Deals as many words as the list holds, twice; each round must be a permutation
                // of the list, so nothing repeats before every word has been dealt.
                string[] dealt = words.Select(w => Dictionary.getNextWord(language)).ToArray();
                Assert.Equal(words.OrderBy(w => w), dealt.OrderBy(w => w));
            }
        }
    }

    [Fact]
    public void aButtonGrowsWhilePressedAndSendsItsMessageOnRelease()
    {
        Play.start();
        Play.screen("tap English");
        GameObject start = Host.scene.First(o => o.name == "Start");
        Player.run(0.3f);
        // Start has pulse set in Scene, so 0.3 s later its scale has moved off its base width of
        // 12.
        Assert.NotEqual(12f, start.transform.localScale.x);
        Player.touch(TouchPhase.Began, Player.find("Start").Value);
        Assert.Equal("startDown", Play.frame(start));
        // Pressed, the button is 12 x 1.2 = 14.4 wide, checked to 3 decimals.
        Assert.Equal(12 * 1.2f, start.transform.localScale.x, 3);
        Player.touch(TouchPhase.Ended, Player.find("Start").Value);
        Assert.Equal("startUp", Play.frame(start));
        Assert.Equal(Game.Window.Game, Camera.main.GetComponent<Game>().window);
    }

    [Fact]
    public void numbersAreDrawnAsDigitSprites()
    {
        Game game = Play.start();
        GameObject holder = new GameObject("Number");
        Number.setValue(305, game.digitPrefab, holder, Number.Alignment.Left, 1);
        Assert.Equal("305", Play.number(holder));
        // 1.75 is half the digit prefab's 3.5-unit width, so with Left alignment the first digit's
        // left edge sits on the holder's x 0.
        Assert.Equal(1.75f, Play.digits(holder)[0].position.x, 3);
    }

    [Fact]
    public void theBannerIsMadeInTheGameWindowAndRemovedInTheOthers()
    {
        Play.start();
        Play.screen("tap English");
        Assert.Contains("banner: shown", Play.screen("tap Start"));
        Assert.Contains("banner: gone", Play.screen("back"));
    }

    [Fact]
    public void aMeshTextureShowsItsFrameAndTheSkinnedVariantOnlyWarns()
    {
        Play.start();
        GameObject shown = new GameObject("Shown");
        shown.AddComponent<MeshFilter>();
        TPMeshTextureEx mesher = shown.AddComponent<TPMeshTextureEx>();
        mesher.texture = "green";
        mesher.applayUV();
        Assert.Equal("green", Play.frame(shown));

        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        // The Debug stub writes to Console.Error; the error stream is swapped out to catch the
        // warning, then restored before asserting.
        Console.SetError(log);
        GameObject skinned = new GameObject("Skinned");
        skinned.AddComponent<SkinnedMeshRenderer>();
        TPSkinnedMeshTextureEx skinnedMesher = skinned.AddComponent<TPSkinnedMeshTextureEx>();
        skinnedMesher.texture = "green";
        skinnedMesher.applayUV();
        Console.SetError(error);
        Assert.Contains("TPSkinnedMeshTexture is not supported by free version", log.ToString());
        Assert.Null(skinned.GetComponent<SkinnedMeshRenderer>().sharedMesh);
    }

    private class Closed : MonoBehaviour
    {
        public bool told;

        /// <summary>
        /// Private, as it is reached only by a message sent by name.
        /// </summary>
        private void onDialogClose() => told = true;
    }

    [Fact]
    public void aDialogsCloseCallRemovesItAndTellsItsEventObject()
    {
        Game game = Play.startGame();
        Closed closed = new GameObject("Listener").AddComponent<Closed>();
        GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(game.dialogWonPrefab);
        dialog.GetComponent<Dialog>().eventObject = closed.gameObject;
        Player.run(1);
        // The listener is told at once, but the dialog only disappears after a further frame.
        dialog.SendMessage("onButtonClose");
        Assert.True(closed.told);
        Host.runFrame(Player.FRAME);
        // Uses == rather than Assert.Null, as a destroyed Unity object only compares equal to null
        // through its own operator.
        Assert.True(dialog == null);
    }
}
