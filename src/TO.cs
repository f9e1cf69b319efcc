/*
 * Holds one static integer behind a plain static get and set property.
 */
using UnityEngine;

public class TO
{

    static int dO;
    public static int DO
    {
        get { return dO; }
        set { dO = value; }
    }
}
