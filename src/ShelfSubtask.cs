/*
 * An odd-one-out shelf subtask. Start records the diff type, loads the layout under the Proxy and
 * picks one random prefab from ObjPaths, which InstantiateObject then copies. InstantiateDifferent
 * builds the single object that differs by colour, part, mirroring or size at the user's
 * difficulty. Skill and difficulty are tracked per diff type. PushObject and the shared line
 * renderer serve the touch and highlight paths.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class ShelfSubtask : ReplacingSubtask
{
    public enum DiffType { None, SizeDiff, ColorDiff, PartDiff, RotationHorizontalAxisDiff, RotationVerticalAxisDiff }
    public const int ADD_FORCE = 400;

    public string[] ObjPaths;
    public DiffType ObjectDiffType;

    protected GameObject mObjPrefab;
    protected GameObject mDiffObj;
    protected string mDiffObjNameForStats;

    [XmlIgnore]
    public static LineRenderer sLine = null;

    public override void Start()
    {
        RestartStats();

        AddInfo("objectDiffType", ObjectDiffType.ToString());

        // PickLayout is an empty hook for derived classes and runs before CreateLayout loads
        // layoutResPath.
        PickLayout();
        CreateLayout();

        // The prefab is chosen only once. InstantiateObject makes the same random choice if Start
        // has not, and both record it as rowObject.
        if (mObjPrefab == null)
        {
            string path = ObjPaths[Rand.Int(0, ObjPaths.Length)];
            mObjPrefab = Resources.Load(path) as GameObject;            
            AddInfo("rowObject", mObjPrefab.name);
        }

        ReplaceProxies();
    }

    protected virtual void PickLayout()
    {

    }

    protected override void CreateLayout()
    {
        AddInfo("layoutPath", layoutResPath);
        GameObject original = Resources.Load(layoutResPath) as GameObject;

        GameObject copy = GameObject.Instantiate(original) as GameObject;
        // The layout copy is parented under the Proxy and gets a Layout component added at
        // runtime.
        copy.transform.parent = Proxy.transform;

        Layout = copy.AddComponent<Layout>();
    }

    public override Subtask AdjustToSkill()
    {
        ArrayOfSubtasks array = GetArrayOfSubtasksForCurrentSkill(ObjectDiffType.ToString());

        // With a diff type set, only subtasks of the same type are kept and one is picked at
        // random. For example, two ColorDiff and one SizeDiff subtasks give one of the two
        // ColorDiff ones. Otherwise array.Subtask is returned, and IsContentSet says whether the
        // array had any subtasks.
        if (ObjectDiffType != DiffType.None)
        {
            System.Collections.Generic.List<ShelfSubtask> list = new System.Collections.Generic.List<ShelfSubtask>();

            ShelfSubtask ss;
            for (int i = 0; i < array.Subtasks.Length; i++)
            {
                ss = (ShelfSubtask)array.Subtasks[i];
                if (ss.ObjectDiffType == ObjectDiffType)
                {
                    list.Add(ss);
                }
            }

            if (list.Count > 0)
            {
                IsContentSet = true;
                return list[Rand.Int(0, list.Count)];
            }
        }

        IsContentSet = array.Subtasks.Length >= 1;

        return array.Subtask;
    }

    public override void IncreaseSkill(string pSubType = "")
    {
        // Skill is kept per diff type, and the argument is ignored.
        base.IncreaseSkill(ObjectDiffType.ToString());
    }

    public override void DecreaseSkill(string pSubType = "")
    {
        base.DecreaseSkill(ObjectDiffType.ToString());
    }

    public GameObject InstantiateObject()
    {
        if (mObjPrefab == null)
        {
            string path = ObjPaths[Rand.Int(0, ObjPaths.Length)];
            mObjPrefab = Resources.Load(path) as GameObject;
            AddInfo("rowObject", mObjPrefab.name);
        }

        GameObject copy = GameObject.Instantiate(mObjPrefab) as GameObject;
        
        AttachScript(copy);

        return copy;
    }

    /// <summary>
    /// Builds the odd object. Colour uses a related colour variant. Part uses a similar-part
    /// variant below High difficulty. Without such a variant (at High, or with no related script)
    /// both use another path from ObjPaths. Rotation mirrors the prefab on one axis. Size scales it
    /// by 1.5, 1.45 or 1.4 from Low through to the hardest level.
    /// </summary>
    public virtual GameObject InstantiateDifferent()
    {
        GameObject copy;
        // The difficulty key joins the subtask type with the diff type's name.
        DifficultyLevel.Type diff = UserManager.CurrentUser.GetDifficultyLevel(SubtaskType + ObjectDiffType.ToString());
        Console.Log("difficulty " + diff, true);

        if (ObjectDiffType == DiffType.ColorDiff || ObjectDiffType == DiffType.PartDiff)
        {
            RelatedGameObj relatedScript = mObjPrefab.GetComponent<RelatedGameObj>();
            GameObject[] list = null;
            if (ObjectDiffType == DiffType.ColorDiff)
            {
                if (relatedScript != null)
                    list = relatedScript.GetRelatedObjects(RelatedGameObj.Type.ColorVariation, diff);
                else
                    Console.Warning("No related object for given difficutly level and the related by type.");
            }
            else if (diff != DifficultyLevel.Type.High && relatedScript != null)
            {
                list = relatedScript.GetRelatedObjects(RelatedGameObj.Type.SimilarPart, diff);
            }

            // For example, ObjPaths {"A/Cup", "A/Mug", "A/Bowl"} with prefab Cup gives paths
            // {"A/Mug", "A/Bowl", null} and j = 2, so the pick is Mug or Bowl.
            if (list == null && ObjPaths.Length > 1)
            {
                // Skips the paths whose file name is the prefab's name, leaving the other paths to
                // pick from.
                string[] paths = new string[ObjPaths.Length];
                int j = 0;
                for (int i = 0; i < ObjPaths.Length; i++)
                {
                    if (System.IO.Path.GetFileName(ObjPaths[i]) != mObjPrefab.name)
                    { 
                        paths[j] = ObjPaths[i];
                        j++;
                    }
                }

                string path = paths[Rand.Int(0, j)];
                mDiffObj = (GameObject)Resources.Load(path);
            }

            // A path taken by the fallback above takes precedence over the related list.
            if (list != null && mDiffObj == null)
                mDiffObj = list[Rand.Int(0, list.Length)];
            else
                Console.Warning("No related object for given difficutly level and the related by type.");

            copy = (GameObject)GameObject.Instantiate(mDiffObj);
        }
        else if (ObjectDiffType == DiffType.RotationHorizontalAxisDiff || ObjectDiffType == DiffType.RotationVerticalAxisDiff)
        {
            mDiffObj = mObjPrefab;
            copy = (GameObject)GameObject.Instantiate(mDiffObj);
            Vector3 scale;
            switch (ObjectDiffType)
            {
                case DiffType.RotationVerticalAxisDiff:
                    // Negating one local scale axis mirrors the copy: x for the vertical diff, y
                    // for the horizontal diff.
                    scale = new Vector3(-1, 1, 1);
                    break;
                case DiffType.RotationHorizontalAxisDiff:
                default:
                    scale = new Vector3(1, -1, 1);
                    break;
            }
            copy.transform.localScale = new Vector3(copy.transform.localScale.x * scale.x, copy.transform.localScale.y * scale.y, copy.transform.localScale.z * scale.z);
        }
        else
        {
            mDiffObj = mObjPrefab;
            copy = (GameObject)GameObject.Instantiate(mDiffObj);
            float scaleFactor = 1f;
            // Any level other than Low or Medium gets 1.4. For example, scale (2,2,2) at Medium
            // becomes (2.9,2.9,2.9).
            switch (diff.ToString())
            {
                case "Low":
                    scaleFactor = 1.5f;
                break;
                case "Medium":
                    scaleFactor = 1.45f;
                break;
                default:
                    scaleFactor = 1.4f;
                break;
            }
            copy.transform.localScale = new Vector3(copy.transform.localScale.x * scaleFactor, copy.transform.localScale.y * scaleFactor, copy.transform.localScale.z * scaleFactor);

            AddInfo("scaleFactor", scaleFactor.ToString());
        }

        // Unity names instantiated copies with a "(Clone)" suffix; this name is written to the
        // stats in SaveStats.
        mDiffObjNameForStats = copy.name;
        AttachScript(copy);
        return copy;
    }

    public virtual void AttachScript(GameObject pGO)
    {

    }

    public virtual void HighlightMat(Vector3 pLineStart, Vector3 pLineEnd)
    {
        // sLine is static. It is created once on the task proxy and shared by every shelf subtask,
        // and each call only moves its two ends.
        if (sLine == null)
        {
            sLine = mTask.Proxy.gameObject.AddComponent<LineRenderer>();
            sLine.material = Singleton<ShelfGame>.INSTANCE.mMaterialHolder.GetColor("BlueLight");
            sLine.castShadows = false;
            sLine.receiveShadows = false;
        }

        sLine.SetPosition(0, pLineStart);
        sLine.SetPosition(1, pLineEnd);
        sLine.SetWidth(0.8f, 0.8f);
    }

    public static void PushObject(GameObject pGO)
    {
        // The direction is camera forward plus random upward and sideways parts, weighted 0.3 and
        // 0.1. The force is that direction times ADD_FORCE 400, and objects without a Rigidbody
        // are left alone.
        Vector3 fowardDirection =
            Camera.main.transform.forward +
              Camera.main.transform.up * Rand.Float() * 0.3f +
              Camera.main.transform.right * Rand.Float() * 0.1f;

        Rigidbody rigid = pGO.GetComponent<Rigidbody>();

        if (rigid != null)
        {           
            rigid.AddForce(fowardDirection * ADD_FORCE);
        }
    }

    public override void End()
    {
        base.End();
        // The play is counted after base.End.
        IncreasePlayed();
        WaitToNotifyTaskOnEnd(2.0f, 3.0f, 1.0f);
    }

    public override void Reset()
    {
        base.Reset();        
    }

    public override void SaveStats()
    {
        // This is added before base.SaveStats so that the differing object's name is included.
        AddInfo("differentObject", mDiffObjNameForStats);
        base.SaveStats();
    }
}
