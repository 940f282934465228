/*
 * Renders a non-negative integer as a row of digit objects under a parent, first removing every
 * child tagged "Digit". setValue splits the value into base-10 digits, least significant first,
 * and finds the highest non-zero one. It then sizes the row with getWidth and getDigitWidth,
 * shifts the start for the alignment, and creates each digit through createDigitGo from most to
 * least significant. The width estimate and the real placement agree only while the prefab's x
 * scale is 3.5, the width getDigitWidth assumes for digits other than 1.
 */
using UnityEngine;

public class Number
{
    public enum Alignment { Left, Center, Right }
    private const int DIGITS_COUNT = 12;

    public static void setValue(int value, GameObject digitPrefab, GameObject parentGo, Alignment alignment, float scale)
    {
        // Object.Destroy takes effect at the end of the frame, so old digits still exist while new
        // ones are created; GetComponentsInChildren also returns the parent's own Transform.
        foreach( Transform ch in parentGo.transform.GetComponentsInChildren<Transform>() ) {
            if( ch.gameObject.tag == "Digit" ) {
                Object.Destroy( ch.gameObject );
            }
        }

        int[] digits = new int[DIGITS_COUNT];
        for( int i = 0; i < DIGITS_COUNT; i++ ) {
            digits[i] = 0;
        }

        // A value of 0 or below leaves the array all zeros; for 305 it starts 5, 0, 3.
        for( int i = 0, v = value; v > 0 && i < DIGITS_COUNT; v /= 10 ) {
            digits[i++] = v % 10;
        }
        // Scans down to the highest non-zero digit but never below index 0, so 305 gives 2 and a
        // zero value still draws one "0".
        int digitsCount = digits.Length - 1;
        while( digitsCount > 0 ) {
            if( digits[digitsCount] == 0 ) {
                digitsCount--;
            }
            else {
                break;
            }
        }

        // Width from getDigitWidth times scale: "17" at scale 1 is 2.5 + 3.5 = 6, so Center starts at x = -3.
        float width = getWidth( digits, digitsCount ) * scale;
        float x = 0;
        if( alignment == Alignment.Center ) {
            x -= width / 2f;
        }
        else if( alignment == Alignment.Right ) {
            x -= width;
        }
        Vector3 position = new Vector3();
        for( int i = digitsCount; i >= 0; i-- ) {
            int digit = digits[i];
            GameObject digitGo = createDigitGo( digit, digitPrefab, parentGo );
            // The digit's own x scale (2.5 for a 1) is multiplied by scale; z is forced to 1.
            digitGo.transform.localScale = new Vector3( digitGo.transform.localScale.x * scale, digitGo.transform.localScale.y * scale, 1 );
            // Positions are centres: each digit sits half its width past the running x, which then
            // moves on by the full width.
            position.x = x + digitGo.transform.localScale.x / 2;
            position.y = 0;
            position.z = 0;
            digitGo.transform.localPosition = position;
            x += digitGo.transform.localScale.x;
        }
    }

    private static GameObject createDigitGo(int d, GameObject digitPrefab, GameObject parentGo)
    {
        GameObject digitGo = Object.Instantiate( digitPrefab ) as GameObject;
        if( d == 1 ) {
            digitGo.transform.localScale = new Vector3( 2.5f, digitGo.transform.localScale.y, digitGo.transform.localScale.z );
        }

        // Assigning transform.parent keeps the world transform, so local scale is adjusted against
        // the parent's scale.
        digitGo.transform.parent = parentGo.transform;
        TPMeshTextureEx tpMeshTextureEx = digitGo.GetComponent( typeof( TPMeshTextureEx ) ) as TPMeshTextureEx;
        // The atlas frame is picked by the digit's decimal name, then applayUV applies it.
        tpMeshTextureEx.texture = "" + d;
        tpMeshTextureEx.applayUV();
        return digitGo;
    }

    private static float getWidth(int[] digits, int startIndex)
    {
        float width = 0;
        for( int i = startIndex; i >= 0; i-- ) {
            int digit = digits[i];
            width += getDigitWidth( digit );
        }
        return width;
    }

    private static float getDigitWidth(int d)
    {
        if( d == 1 ) {
            return 2.5f;
        }
        return 3.5f;
    }
}
