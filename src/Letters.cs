/*
 * Builds letter tiles, keyboard keys and coloured buttons from prefabs, texturing each through a
 * TPMeshTextureEx component by texture name. init must run first: it fills defs, a table of glyph
 * rectangles whose indices match each character's position in letters. drawLetter and createKey
 * look up a character's rectangle by that index, size and offset the Graphics child to it, and
 * take the texture name from getName. The remaining methods only swap textures, scale or depth on
 * objects that already exist.
 */
using System;
using UnityEngine;

public class Letters
{
    /// <summary>
    /// Pixel rectangle of one glyph inside its cell: the offset of its top-left corner, then its
    /// size.
    /// </summary>
    private struct LetterDefinition
    {
        public char letter;
        public int x, y, width, height;

        public LetterDefinition(char letter, int x, int y, int width, int height)
        {
            this.letter = letter;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    private const float LETTER_WIDTH = 64f;
    private const float LETTER_HEIGHT = 62f;

    /// <summary>
    /// Stays null until init runs, so any lookup before then throws.
    /// </summary>
    private static LetterDefinition[] defs;

    /// <summary>
    /// A character's position here is its index into defs, so the two must change together.
    /// </summary>
    private static string letters = "aąbcćdeęfghijklłmnńoópqrsśtuvwxyzźż";

    /// <summary>
    /// Call once before drawLetter or createKey; each entry is stored at the index its character
    /// has in letters.
    /// </summary>
    public static void init()
    {
        defs = new LetterDefinition[letters.Length];

        // a
        defs[0] = new LetterDefinition('a', 12, 8, 42, 38);
        // ą
        defs[1] = new LetterDefinition('ą', 11, 9, 42, 46);
        // b
        defs[2] = new LetterDefinition('b', 14, 8, 36, 38);
        // c
        defs[3] = new LetterDefinition('c', 12, 9, 40, 38);
        // ć
        defs[4] = new LetterDefinition('ć', 12, 1, 40, 46);
        // d
        defs[5] = new LetterDefinition('d', 14, 8, 38, 38);
        // e
        defs[6] = new LetterDefinition('e', 16, 8, 34, 38);
        // ę
        defs[7] = new LetterDefinition('ę', 16, 9, 34, 46);
        // f
        defs[8] = new LetterDefinition('f', 17, 8, 32, 38);
        // g
        defs[9] = new LetterDefinition('g', 11, 9, 42, 38);
        // h
        defs[10] = new LetterDefinition('h', 14, 8, 36, 38);
        // i
        defs[11] = new LetterDefinition('i', 25, 8, 14, 38);
        // j
        defs[12] = new LetterDefinition('j', 17, 9, 28, 38);
        // k
        defs[13] = new LetterDefinition('k', 15, 8, 38, 38);
        // l
        defs[14] = new LetterDefinition('l', 19, 8, 30, 38);
        // ł
        defs[15] = new LetterDefinition('ł', 13, 8, 36, 38);
        // m
        defs[16] = new LetterDefinition('m', 11, 8, 42, 38);
        // n
        defs[17] = new LetterDefinition('n', 14, 8, 36, 38);
        // ń
        defs[18] = new LetterDefinition('ń', 14, 2, 36, 44);
        // o
        defs[19] = new LetterDefinition('o', 10, 9, 44, 38);
        // ó
        defs[20] = new LetterDefinition('ó', 10, 1, 44, 46);
        // p
        defs[21] = new LetterDefinition('p', 15, 8, 36, 38);
        // q
        defs[22] = new LetterDefinition('q', 10, 8, 44, 40);
        // r
        defs[23] = new LetterDefinition('r', 14, 8, 40, 38);
        // s
        defs[24] = new LetterDefinition('s', 14, 9, 36, 38);
        // ś
        defs[25] = new LetterDefinition('ś', 14, 1, 36, 46);
        // t
        defs[26] = new LetterDefinition('t', 15, 8, 36, 38);
        // u
        defs[27] = new LetterDefinition('u', 14, 9, 36, 38);
        // v
        defs[28] = new LetterDefinition('v', 11, 8, 42, 38);
        // w
        defs[29] = new LetterDefinition('w', 5, 8, 54, 38);
        // x
        defs[30] = new LetterDefinition('x', 11, 8, 42, 38);
        // y
        defs[31] = new LetterDefinition('y', 11, 8, 42, 38);
        // z
        defs[32] = new LetterDefinition('z', 14, 8, 36, 38);
        // ź
        defs[33] = new LetterDefinition('ź', 14, 2, 36, 44);
        // ż
        defs[34] = new LetterDefinition('ż', 14, 2, 36, 44);
    }

    public static GameObject drawLetter(char letter, float x, float y, float z, GameObject letterPrefab, Transform parent)
    {
        // IndexOf gives -1 for any character not in letters, such as an uppercase letter, and
        // defs[-1] then throws.
        int i = letters.IndexOf(letter);
        LetterDefinition l = defs[i];
		
        GameObject letterGO = UnityEngine.Object.Instantiate(letterPrefab) as GameObject;
		
        GameObject graphics = Util.getChildGameObject(letterGO, "Graphics");
        // Scaling by the glyph's pixel width and height sizes the Graphics child to its rectangle.
        graphics.transform.localScale = new Vector3(l.width, l.height, 1);
		
        // -32 and 31 are half of LETTER_WIDTH and LETTER_HEIGHT, so the rectangle's top-left
        // corner lands (x, y) in from the top-left of a cell centered on the object; for 'a' (12,
        // 8, 42, 38), lx = -32 + 21 + 12 = 1 and ly = 31 - 19 - 8 = 4.
        float lx = -32 + l.width / 2f + l.x;
        float ly = 31 - l.height / 2f - l.y;
		
        // After the fixed -1 and -2 shift, the 'a' example ends at local (0, 2, 0).
        graphics.transform.localPosition = new Vector3(lx - 1, ly - 2, 0);
		
        letterGO.transform.position = new Vector3(x, y, z);
		
        string texture = getName(letter);
		
        TPMeshTextureEx textureMesher = (TPMeshTextureEx)graphics.GetComponent(typeof(TPMeshTextureEx));
		
        textureMesher.texture = texture;
        textureMesher.applayUV();
		
        // Parenting after setting the position keeps the world position (x, y, z), because Unity's
        // parent setter preserves world placement.
        letterGO.transform.parent = parent;
		
        return letterGO;
    }
    /// <summary>
    /// Uses the same layout math as drawLetter, with four differences: the glyph sits at local z
    /// -2, the texture name gets an s prefix, the Key component records the character, and x is
    /// stretched by scale. The key is not parented here.
    /// </summary>
    public static GameObject createKey(char letter, float x, float y, float z, float scale, GameObject keyPrefab)
    {

        int i = letters.IndexOf(letter);
        LetterDefinition l = defs[i];

        GameObject letterGO = UnityEngine.Object.Instantiate(keyPrefab) as GameObject;

        GameObject graphics = Util.getChildGameObject(letterGO, "Graphics");
        graphics.transform.localScale = new Vector3(l.width, l.height, 1);

        float lx = -32 + l.width / 2f + l.x;
        float ly = 31 - l.height / 2f - l.y;

        graphics.transform.localPosition = new Vector3(lx - 1, ly - 2, -2);

        letterGO.transform.position = new Vector3(x, y, z);

        string texture = "s" + getName(letter);
        TPMeshTextureEx textureMesher = (TPMeshTextureEx)graphics.GetComponent(typeof(TPMeshTextureEx));

        textureMesher.texture = texture;
        textureMesher.applayUV();
        Key k = (Key)letterGO.GetComponent(typeof(Key));
        k.key = letter;

        // Only the x axis is scaled, so keys widen without changing height.
        letterGO.transform.localScale = new Vector3(scale, 1, 1);

        return letterGO;
    }

    /// <summary>
    /// Expects an object with a ButtonKey child, as createKey produces; only that child's texture
    /// changes.
    /// </summary>
    public static void setKeyUpDown(GameObject key, Boolean down)
    {
        GameObject go = Util.getChildGameObject(key, "ButtonKey");
        TPMeshTextureEx textureMesher = (TPMeshTextureEx)go.GetComponent(typeof(TPMeshTextureEx));

        string texture = "keyUp";
        if (down)
        {
            texture = "keyDown";
        }
        textureMesher.texture = texture;
        textureMesher.applayUV();
    }

    public static GameObject createButton(ButtonColor color, float x, float y, float z, GameObject buttonPrefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(buttonPrefab) as GameObject;
        go.transform.position = new Vector3(x, y, z);

        setButtonColor(go, color);

        return go;
    }

    public enum ButtonColor
    {
        Green, Blue, Yellow, Gray
    }

    /// <summary>
    /// Gray, and any value not tested below, falls through to grey.
    /// </summary>
    public static void setButtonColor(GameObject button, ButtonColor color)
    {
        TPMeshTextureEx textureMesher = (TPMeshTextureEx)button.GetComponent(typeof(TPMeshTextureEx));

        string texture = "grey";
        if (color == ButtonColor.Blue)
        {
            texture = "blue";
        }
        else if (color == ButtonColor.Yellow)
        {
            texture = "yellow";
        }
        else if (color == ButtonColor.Green)
        {
            texture = "green";
        }

        textureMesher.texture = texture;
        textureMesher.applayUV();

    }

    /// <summary>
    /// Each call moves z by one: down for foreground and up for background. Calls must alternate to
    /// bring a button back to its starting depth; two foreground calls in a row leave it two units
    /// lower in z.
    /// </summary>
    public static void setButtonForeground(GameObject button, Boolean isForeground)
    {
        if (isForeground)
        {
            button.transform.localScale = new Vector3(10, 10, 1);
            button.transform.position = new Vector3(button.transform.position.x, button.transform.position.y, button.transform.position.z - 1);
        }
        else
        {
            button.transform.localScale = new Vector3(9, 9, 1);
            button.transform.position = new Vector3(button.transform.position.x, button.transform.position.y, button.transform.position.z + 1);
        }
    }

    /// <summary>
    /// Lays the characters of keys out left to right, each offsetX after the previous one, and
    /// parents each under parent; an empty string creates nothing.
    /// </summary>
    public static void createKeys(float startX, float y, float z, float offsetX, float scale, string keys, GameObject keyPrefab, Transform parent)
    {
        float x = startX;
        for (int i = 0; i < keys.Length; i++)
        {
            char key = keys[i];
            GameObject go = createKey(key, x, y, z, scale, keyPrefab);
            go.transform.parent = parent;
            x += offsetX;
        }
    }


    /// <summary>
    /// Maps each of the nine accented letters to its base letter plus an underscore, with ż taking
    /// two so it differs from ź; all other characters are used unchanged, so 'a' gives a.
    /// </summary>
    private static string getName(char letter)
    {

        String texture;
        if (letter == 'ą')
        {
            texture = "a_";
        }
        else if (letter == 'ć')
        {
            texture = "c_";
        }
        else if (letter == 'ę')
        {
            texture = "e_";
        }
        else if (letter == 'ł')
        {
            texture = "l_";
        }
        else if (letter == 'ń')
        {
            texture = "n_";
        }
        else if (letter == 'ó')
        {
            texture = "o_";
        }
        else if (letter == 'ś')
        {
            texture = "s_";
        }
        else if (letter == 'ź')
        {
            texture = "z_";
        }
        else if (letter == 'ż')
        {
            texture = "z__";
        }
        else
        {
            texture = letter.ToString();
        }

        return texture;
    }
}
