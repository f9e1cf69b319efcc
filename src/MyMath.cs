/*
 * Static helpers for per-axis vector comparison, pixel and centimetre conversion through the
 * screen DPI, and the signed heading difference between rotations.
 */
using UnityEngine;

public class MyMath {

    public const float INCHES_TO_CENTIMETRES = 2.54f;

    public static bool Approximately(Vector3 pFirst, 
                                     Vector3 pSecond, 
                                     float pPrecision) {
        // Each axis is checked on its own, inclusively: (0,0,0) and (0.1,0,0.1) match at precision
        // 0.1.
        return Mathf.Abs(pFirst.x - pSecond.x) <= pPrecision &&
               Mathf.Abs(pFirst.y - pSecond.y) <= pPrecision &&
               Mathf.Abs(pFirst.z - pSecond.z) <= pPrecision;
    }
    
    public static float PixelsToCentimetres(float pPixels) {
        // Example: 96 pixels at 96 DPI is one inch, or 2.54 cm.
        return (INCHES_TO_CENTIMETRES * pPixels) / Screen.dpi; 
    }

    public static float CentimetresToPixels(float pCentimetres) {
        return (pCentimetres * Screen.dpi) / INCHES_TO_CENTIMETRES; 
    }

    public static float AngleDiff(Quaternion pRotationA, 
                                  Quaternion pRotationB) {
        Vector3 rotDirA = pRotationA * Vector3.forward;
        Vector3 rotDirB = pRotationB * Vector3.forward;
        
        // Atan2(x, z) gives the heading about Y, 0 for +Z and 90 for +X; DeltaAngle returns the
        // shortest signed turn, so 350 to 10 gives 20.
        float degreesA = Mathf.Atan2 (rotDirA.x, rotDirA.z) * Mathf.Rad2Deg; 
        float degreesB = Mathf.Atan2 (rotDirB.x, rotDirB.z) * Mathf.Rad2Deg;
        
        return Mathf.DeltaAngle(degreesA, degreesB); 
    }

}
