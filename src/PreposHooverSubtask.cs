/*
 * Fills the spot layout with hoover objects. Exactly one right spot keeps an object, wrong spots
 * up to MaxNumberOfWrong get one, and any other wrong spots are destroyed. Each object takes over
 * its spot's tag and location name, is sized against the reference object and is registered with
 * the task. At least one right spot is expected.
 */
using UnityEngine;

using ST = SubtaskType;

public class PreposHooverSubtask : HooverSubtask
{
    public PreposHooverSubtask()
    {
		this.SubtaskType = ST.PreposHooverSubtask;
	}

	protected override void ReplaceProxies()
    {
        int wrongCounter = 0;
        GameObject obj = null;
        GameObject rightObj = null;

        // The walk includes the layout's own transform, which matches neither tag and is skipped.
        foreach (Transform child in Layout.GetComponentsInChildren<Transform>())
        {
            obj = null;
            
            if (child.tag == HOOVER_RIGHT_SPOT_TAG)
            {
                if (rightObj != null)
                {
                    // A second right spot triggers a coin flip. Either the earlier object becomes
                    // wrong and a new right object goes here, or this spot turns wrong and the
                    // block below handles it in the same pass.
                    if (Rand.Bool())
                    {
                        rightObj.tag = HOOVER_WRONG_SPOT_TAG;
                        obj = rightObj = InstantiateObject();
                    }
                    else
                    {
                        child.tag = HOOVER_WRONG_SPOT_TAG;
                    }
                }
                else
                {
                    obj = rightObj = InstantiateObject();
                }
            }

            if (child.tag == HOOVER_WRONG_SPOT_TAG)
            {
                if (wrongCounter < MaxNumberOfWrong)
                {
                    obj = InstantiateObject();
                    wrongCounter++;
                }
                else
                {
                    Destroy(child.gameObject);
                }
            }

            if (obj != null)
            {
                HooverObject ho = obj.GetComponent<HooverObject>();
                if (ho == null)
                {
                    ho = obj.AddComponent<HooverObject>();
                }

                ho.Subtask = this;
                ho.mRightSpotName = child.GetComponent<HooverSpot>().mNameOfLocation;

                obj.tag = child.tag;

                AdjustToRefObject(obj.transform, child, PersistentSingleton<App>.INSTANCE.referenceObject);

                obj.transform.parent = mLayout.transform;
                Destroy(child.gameObject);

                ((HooverTask)Task).HooverObjects.Add(ho);
            }
        }

        mObj = rightObj;

        AddInfo("rightSpot", rightObj.GetComponent<HooverObject>().mRightSpotName);
    }
}
