/*
 * Holds the row tasks' model-category enum, and on start it resets the last instructed category,
 * creates a subtask and plays the instruction.
 */
using UnityEngine;

public class RowTask : Task {
    public enum TypeOfModelsInRow {
        None,
        Mixed,
        Houses,
        Transportation,
        Trees
    }

    protected TypeOfModelsInRow lastTypeInstructed;

    public override void Start() {
        base.Start();
        lastTypeInstructed = TypeOfModelsInRow.None;
        CreateSubtask();
        Instruction();
    }

    public virtual void Instruction(TypeOfModelsInRow pType) { }

    /// <summary>
    /// Matches the enum names exactly and is case-sensitive. Null or any other string gives None.
    /// </summary>
    public static TypeOfModelsInRow TypeOfModelsFromString(string pType) {
        if (pType == TypeOfModelsInRow.Houses.ToString()) {
            return TypeOfModelsInRow.Houses;
        }
        if (pType == TypeOfModelsInRow.Trees.ToString()) {
            return TypeOfModelsInRow.Trees;
        }
        if (pType == TypeOfModelsInRow.Transportation.ToString()) {
            return TypeOfModelsInRow.Transportation;
        }
        if (pType == TypeOfModelsInRow.Mixed.ToString()) {
            return TypeOfModelsInRow.Mixed;
        }

        return TypeOfModelsInRow.None;
    }
}
