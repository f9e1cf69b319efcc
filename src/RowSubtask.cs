/*
 * Provides the shared row setup for row subtasks: the model resource paths, a pattern of indices
 * into them and optional abstract patterns. MaterializeAbstractPattern turns a letter pattern into
 * indices by mapping each distinct letter to a distinct model type. End records the row's length
 * and pattern.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class RowSubtask : ReplacingSubtask {
    [XmlAttribute("typeOfModelsStr")]
    public string TypeOfModelsStr;

    public string[] modelsTypes = new string[]{
        "common/buildings/house_0",
        "common/buildings/house_1"
    };

    public int[] rowPattern;

    public string[] AbstractRowPatterns;

    protected RowTask.TypeOfModelsInRow mTypeOfModels;

    public RowSubtask() {
        // TypeOfModelsStr has no initializer and is still null here, so this always yields None.
        mTypeOfModels = RowTask.TypeOfModelsFromString(TypeOfModelsStr);

        // rowPattern is still null when the constructor body runs, so this default always applies
        // at construction.
        if (rowPattern == null) {
            rowPattern = new int[2] {
                0,
                1
            };
        }
    }

    protected virtual int[] MaterializeAbstractPattern() {
        if (AbstractRowPatterns != null && AbstractRowPatterns.Length > 0) {
            string chosenPattern = AbstractRowPatterns[Rand.Int(0, AbstractRowPatterns.Length)];
            char[] asChars = chosenPattern.ToCharArray();

            // Picks one abstract pattern at random and uses letters, not numbers, to name the
            // types.
            return MaterializeAbstractPattern(asChars, modelsTypes.Length);
        }
        else {
            return rowPattern;
        }
    }

    public static int[] MaterializeAbstractPattern(char[] pAbstractPattern, int pModelsTypesCnt) {
        // If there are no model types, the result is the single-element pattern {0}.
        int[] rowPattern = new int[1];

        if (pModelsTypesCnt > 0) {
            Dictionary<char, int> mapping = new Dictionary<char, int>();
            bool[] usedChoses = new bool[pModelsTypesCnt];
            int usedChosesCnt = 0;

            for (int i = 0; i < pAbstractPattern.Length; i++) {
                char step = pAbstractPattern[i];
                if (!mapping.ContainsKey(step)) {
                    // More distinct letters than types: each extra letter maps to type 0.
                    if (usedChosesCnt >= pModelsTypesCnt) {
                        mapping.Add(step, 0);
                        Console.Log("All models were already taken, use first one as subtitute.. interation i = " + i, true);
                        continue;
                    }

                    //random offset
                    int choice = Rand.Int(0, pModelsTypesCnt);

                    //if the choice is already used, find first unused
                    while (usedChosesCnt < pModelsTypesCnt && usedChoses[choice]) {
                        // Probes forward cyclically from the random start. With 3 types and 0 and
                        // 1 used, a start at 1 moves to 2.
                        choice = (choice + 1)%pModelsTypesCnt;
                    }

                    usedChoses[choice] = true;
                    ++usedChosesCnt;
                    mapping.Add(step, choice);
                }
            }

            // With "ABA" and 2 types, A might get 1 and B then 0, giving {1,0,1}.
            rowPattern = new int[pAbstractPattern.Length];
            for (int i = 0; i < pAbstractPattern.Length; i++) {
                rowPattern[i] = mapping[pAbstractPattern[i]];
            }

        }

        return rowPattern;
    }

    public override void End() {
        // The length counts every slot, including the one emptied for the construct round.
        AddInfo("rowLength", Layout.instances.Length.ToString());
        AddInfo("rowPattern", Stats.ArrayForStats(rowPattern));

        base.End();
    }
}
