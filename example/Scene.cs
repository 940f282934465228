using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as Unity would load it: the main camera with Game, the prefabs,
/// the three windows and their buttons. Textures are frame names; there is no art.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Builds the scene and returns the Game on the main camera; the first frame starts it.
    /// </summary>
    public static Game build()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -100);
        Camera view = camera.AddComponent<Camera>();
        view.orthographicSize = 50;
        view.pixelWidth = 480;
        view.pixelHeight = 800;
        camera.AddComponent<AudioSource>();
        Game game = camera.AddComponent<Game>();
        foreach( FieldInfo field in typeof(Game).GetFields().Where(f => f.FieldType == typeof(AudioClip)) ) {
            field.SetValue(game, new AudioClip { name = field.Name });
        }

        // Prefabs
        game.letterPrefab = prefab(letter("Letter"));
        game.buttonPrefab = prefab(frame("Tile", "grey", 9, 9, 0, 0, 0));
        GameObject key = letter("Key");
        key.tag = "Key";
        key.AddComponent<Key>();
        key.AddComponent<BoxCollider>().size = new Vector3(7, 8, 1);
        frame("ButtonKey", "keyUp", 7, 8, 0, 0, 0, key);
        game.keyPrefab = prefab(key);
        GameObject digit = frame("Digit", "0", 3.5f, 5, 0, 0, 0);
        digit.tag = "Digit";
        game.digitPrefab = prefab(digit);
        GameObject star = frame("Star", "star", 6, 6, 0, 0, 0);
        star.AddComponent<Star>();
        game.starPrefab = prefab(star);
        GameObject fader = new GameObject("Fader");
        fader.AddComponent<Renderer>().sharedMaterial = new Material(new Color(0, 0, 0, 0));
        fader.AddComponent<Fader>();
        prefab(fader);
        game.dialogWonPrefab = dialog("Won", fader, game);
        game.dialogLostPrefab = dialog("Lost", fader, game);

        // Game window, camera at y 0: tiles from y 45 down, stars right of them, keyboard from y -13
        game.buttonsHolder = new GameObject("Tiles");
        game.starsHolder = new GameObject("Stars");
        game.keyboardHolder = new GameObject("Keyboard");
        game.cursorGo = frame("Cursor", "cursor", 7, 1, 0, 0, -3);
        game.starGuiGo = frame("StarCounter", "star", 5, 5, -25, -3, 0);
        game.scoreStarsGo = holder("StarsScore", -21, -3);
        game.scoreGo = holder("Score", 0, -3);
        button("Letter", "onLetterButton", 12, -3, game);
        button("NewWord", "onNewWordButton", 24, -3, game);

        // Menu, camera at y 200
        game.languageObjects = new[] { frame("TitleEn", "titleEn", 40, 10, 0, 235, 0), frame("TitlePl", "titlePl", 40, 10, 0, 235, 0) };
        game.malpkaGo = frame("Monkey", "monkey", 10, 10, 20, 218, 0);
        frame("RecordLabel", "record", 10, 4, -12, 200, 0);
        game.menuRecordGo = holder("Record", -4, 200);
        button("Start", "onStartButton", 0, 180, game).GetComponent<Button>().pulse = true;
        game.buttonLanguageGo = button("Language", "onLanguageButton", 0, 162, game);

        // Language window, camera at y -200
        button("English", "onEnglishButton", 0, -190, game);
        button("Polish", "onPolishButton", 0, -210, game);
        return game;
    }

    private static GameObject prefab(GameObject gameObject)
    {
        Host.makePrefab(gameObject);
        return gameObject;
    }

    private static GameObject holder(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    // An object that shows a frame, width by height units.
    private static GameObject frame(string name, string texture, float width, float height, float x, float y, float z, GameObject parent = null)
    {
        GameObject gameObject = holder(name, x, y, z, parent);
        gameObject.transform.localScale = new Vector3(width, height, 1);
        gameObject.AddComponent<MeshFilter>();
        TPMeshTextureEx mesher = gameObject.AddComponent<TPMeshTextureEx>();
        mesher.texture = texture;
        mesher.applayUV();
        return gameObject;
    }

    // A glyph "Graphics" in a 64 x 62 pixel letter cell, scaled down to a 9-unit tile.
    private static GameObject letter(string name)
    {
        GameObject gameObject = new GameObject(name);
        GameObject cell = holder("Cell", 0, 0, 0, gameObject);
        cell.transform.localScale = new Vector3(9 / 64f, 9 / 62f, 1);
        frame("Graphics", "", 1, 1, 0, 0, 0, cell);
        return gameObject;
    }

    // A mesh button sending message to Game, with frames named after it: start gives startUp and startDown.
    private static GameObject button(string name, string message, float x, float y, Game game, float z = 0, GameObject parent = null)
    {
        string frames = char.ToLower(name[0]) + name.Substring(1);
        GameObject gameObject = frame(name, frames + "Up", 12, 7, x, y, z, parent);
        gameObject.AddComponent<BoxCollider>();
        Button button = gameObject.AddComponent<Button>();
        button.buttonUpName = frames + "Up";
        button.buttonDownName = frames + "Down";
        button.eventObject = game.gameObject;
        button.eventMessage = message;
        return gameObject;
    }

    // The won or the lost dialog: titles in both languages, the score, the record and Next.
    private static GameObject dialog(string kind, GameObject fader, Game game)
    {
        GameObject root = new GameObject("Dialog" + kind);
        Dialog dialog = root.AddComponent<Dialog>();
        dialog.faderPrefab = fader;
        dialog.dialogType = kind == "Won" ? Dialog.DialogType.Won : Dialog.DialogType.Lost;
        GameObject panel = holder("Dialog", 0, 0, 0, root);
        string title = kind.ToLower();
        dialog.languageObjects = new[] { frame(kind + "En", title + "En", 40, 10, 0, 34, -2, panel), frame(kind + "Pl", title + "Pl", 40, 10, 0, 34, -2, panel) };
        frame("ScoreLabel", "score", 10, 4, -12, 24, -2, panel);
        holder("Score", -4, 24, -2, panel);
        frame("RecordLabel", "record", 10, 4, -12, 0, -2, panel);
        holder("ScoreRekord", -4, 0, -2, panel);
        button("ButtonNext", "onNextButton", 0, -12, game, -2, panel);
        return prefab(root);
    }
}
