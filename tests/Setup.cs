using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ starts it: an empty scene, its own PlayerPrefs file, the scene
/// built and the first frames run.
/// </summary>
public static class Play
{
    public static Game start(bool keepPrefs = false)
    {
        if( !keepPrefs ) {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
        }
        Host.clearScene();
        AdMobManager.banerCreated = AdMobManager.isCreatingBaner = false;
        Game game = Scene.build();
        Player.command("wait 0");
        return game;
    }

    public static string[] screen(string command) => Player.command(command).Split('\n');

    // An English game with its first word dealt.
    public static Game startGame()
    {
        Game game = start();
        Player.command("tap English");
        Player.command("tap Start");
        return game;
    }

    // The digits of a number holder, left to right.
    public static Transform[] digits(GameObject holder) => holder.transform.GetComponentsInChildren<Transform>()
        .Where(t => t.gameObject.tag == "Digit").OrderBy(t => t.position.x).ToArray();

    // The value that a number holder shows, read from its digits' frames.
    public static string number(GameObject holder) => string.Concat(digits(holder).Select(t => frame(t.gameObject)));

    public static string frame(GameObject gameObject) => gameObject.GetComponent<MeshFilter>().sharedMesh?.name;

    // A letter of the keyboard that the word lacks.
    public static string missing(Game game) => "abcdefghijklmnoprstuwyz".First(c => !game.word.Contains(c)).ToString();

    // A guess of five letters that the word lacks.
    public static string wrongLine(Game game) => "type " + string.Concat(Enumerable.Repeat(missing(game), 5));

    // How a dialog shows the word: a green tile and its letter for each.
    public static string inGreen(string word) => string.Join(" ", word.Select(c => "green/" + c));

    public static void win(Game game) => Player.command("type " + game.word);

    // An English game whose first word was guessed on the first line, and Next pressed: five stars,
    // score 1, a new word.
    public static Game afterAWin()
    {
        Game game = startGame();
        win(game);
        Player.command("tap ButtonNext");
        return game;
    }
}
