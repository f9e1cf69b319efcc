using UnityEngine;

public class PhoneScene : PlayScene<PhoneScene> {

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // Set after the base Start has run for this scene.
        App.InGame = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
