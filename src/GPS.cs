/*
 * Offsets a coordinate by a random distance of up to pKmRadius kilometres on each axis
 * independently, so results fall in a rough box around the origin.
 */
using UnityEngine;

public static class GPS {

    public const float CIRCUMFERENCE = 40075.16f;
    public const float ONE_KM_IN_LATITUDE = 0.00898312f;
    
    public static float RandomizeLatitude(float pOrigLatitude, 
                                            float pKmRadius) {
        float lat = ONE_KM_IN_LATITUDE * pKmRadius * Rand.Float(); 
        if (Rand.Bool()) {
            lat *= -1;
        }
        return pOrigLatitude + lat;
    }
    
    public static float RandomizeLongitude(float pOrigLatitude, 
                                            float pOrigLongitude, 
                                            float pKmRadius) {
        // A degree of longitude shrinks with the cosine of latitude: at 60°, cos is 0.5, the
        // circle is about 20038 km and one km is about 0.018° rather than 0.009°.
        float circInKm = Mathf.Cos(pOrigLatitude * Mathf.Deg2Rad) * CIRCUMFERENCE;  
        float lng = 360 / circInKm * pKmRadius * Rand.Float();
        if (Rand.Bool()) {
            lng *= -1;
        }
        return pOrigLongitude + lng;     
    }     

}
