/*
 * Routes play through the scene named gate. A scene opened before App is loaded stores its name in
 * sGoToScene and loads gate. The gate scene sets sWentThroughGate and loads the stored scene,
 * where a LoopGate reaching this code clears the flag and removes itself. In the gate scene, Space
 * loads mNextScene.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Scenes/LoopGate")]
public class LoopGate : FirstScript
{
    public string mNextScene = string.Empty;
    private static bool sWentThroughGate;
    private static string sGoToScene = string.Empty;

    void Awake()
    {
        if(App.Loaded && Application.loadedLevelName != "gate")
        {
            Destroy(gameObject);
            return;
        }

        // The parent object is switched off on every path that gets past the first check.
        if(transform.parent != null)
        {
            transform.parent.gameObject.SetActive(false);
        }
        if(Application.loadedLevelName == "gate")
        {
            sWentThroughGate = true;

            if(sGoToScene != string.Empty)
            {
                mNextScene = sGoToScene;
                sGoToScene = string.Empty;
                App.LoadScene(mNextScene, true);
            }
        }
        else
        {
            if(sWentThroughGate)
            {
                sWentThroughGate = false;
                Destroy(this);
            }
            else
            {
                sGoToScene = Application.loadedLevelName;
                Application.LoadLevel("gate");
            }
        }
    }

    void Update()
    {
        if(Application.loadedLevelName != "gate")
            return;

        if(Input.GetKeyDown(KeyCode.Space))
        {
            App.LoadScene(mNextScene, false);
        }
    }
}
