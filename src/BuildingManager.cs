/*
 * Declares a FirstScript subclass with no members or behavior of its own.
 */
using UnityEngine;

public class BuildingManager : FirstScript {

}
