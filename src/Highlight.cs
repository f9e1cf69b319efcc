/*
 * Moves a marker onto a target point and colours it by the sign of a correctness value. Showing
 * and hiding go through IsHighlighting, which toggles the GameObject itself. Start hides the
 * marker and records its position, whose z PrepareHighlight keeps so the marker stays at its
 * original depth.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Highlight")]
public class Highlight : Singleton<Highlight> {

    public Material NeutralMat;
    public Material CorrectMat;
    public Material IncorrectMat;
    
    protected bool mIsHighlighting = false;
	public bool IsHighlighting {
        get {
            return mIsHighlighting;
        } set {
            mIsHighlighting = value;
            this.gameObject.SetActive(value);
        }
    }
    
    protected Vector3 mTargetCenter;    
    public Vector3 TargetCenter {
        get {
            return mTargetCenter;
        } set {
            mTargetCenter = value;
        }
    }
	
    protected Vector3 mOrigPos;
    
	protected override void Awake() {
        instance = this;
        base.Awake();
	}
	
	private void Start () {
        renderer.material = NeutralMat;
        mOrigPos = transform.position;
        IsHighlighting = false;
	}
    
    public void PrepareHighlight(Vector3 pTargetCenter,
                                 int pCorrectness = 0) {
        // mOrigPos is set in Start; before Start runs it is zero, so z would become 0.
        transform.position = new Vector3(pTargetCenter.x, pTargetCenter.y,
                                         mOrigPos.z);
        // Negative picks IncorrectMat, positive CorrectMat and zero NeutralMat; the marker is not
        // shown here.
        if (pCorrectness < 0) {
            renderer.material = IncorrectMat;
        } else if (pCorrectness > 0) {
            renderer.material = CorrectMat;
        } else {
            renderer.material = NeutralMat;
        }
    }  
	
}
