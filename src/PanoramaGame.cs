/* PanoramaGame.cs
 * 		
 * Popis: Komponenta zastresujici celkovy design obrazovky pro hru Panorama
 *      hierarchie v unity:	ROOT
 *								|-- PanoramaManagers
 *    							|-- PanoramaGame <<<
 *
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Panorama/Panorama Game")]
public class PanoramaGame : Game<PanoramaGame>
{
    public Shader replacementShader;
    public Material shadowMaterial;

    public GameObject optionArea;
    public Transform topRowSpot;
    public Transform bottomRowSpot;
	
    protected override void Awake ()
	{
		base.Awake();
		App.CurrentGame = Singleton<PanoramaGame>.INSTANCE;
		mGameType = GameType.PanoramaGame;
        // The replacement shader applies to the main camera only; with no shader set, normal
        // rendering stays.
        if (replacementShader != null)
        {
            Camera.main.SetReplacementShader(replacementShader, null);
        }
	}

}
