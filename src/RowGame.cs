/*
 * Sets itself as the running game at startup and applies an optional replacement shader to the
 * main camera. The two spots are where the construct round puts the model row and the loose
 * pieces.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Row/Row Game")]
public class RowGame : Game<RowGame> {
    public Shader replacementShader;

    public GameObject optionArea;
    public Transform topRowSpot;
    public Transform bottomRowSpot;

    public GameObject SolutionArrow;

    protected override void Awake() {
        base.Awake();

        App.CurrentGame = Singleton<RowGame>.INSTANCE;

        mGameType = GameType.RowGame;

        if (replacementShader != null) {
            Camera.main.SetReplacementShader(replacementShader, null);
        }
    }
}
