/*
 * Declares a FirstScript subclass that adds no members or behavior.
 */
using UnityEngine;

public class TemporaryTown : FirstScript
{

}
