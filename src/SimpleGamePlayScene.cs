/*
 * Declares a PlayScene subclass, bound to its own type, that adds nothing.
 */
using UnityEngine;

public class SimpleGamePlayScene : PlayScene<SimpleGamePlayScene>
{

}
