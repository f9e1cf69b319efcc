/*
 * Declares a FirstScript subclass whose body is left empty.
 */
using UnityEngine;


public class mapBuilder : FirstScript
{

}
