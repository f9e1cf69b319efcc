/*
 * Subtask that asks the player to put photos in order. ReplaceProxies shuffles the loaded textures
 * onto the layout's canvases, and the player drags each photo into the frame for its place in the
 * sequence. Evaluate waits until every photo is framed, then finishes correctly only when all are
 * right. An answer in exactly reverse order gets a hint, and the attempt does not count. Otherwise
 * negative feedback plays and, if solutions are on, misplaced photos return home, fly one by one
 * to their right frames, and closing audio ends the subtask.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderGallerySubtask : GallerySubtask
{
    public enum Solution { SwitchedOrder, ShowRightOrder }

    protected int mLoadedObjCnt;

    #region Constructors

    public OrderGallerySubtask() : base()
    { mLoadedObjCnt = 0; mSubtaskType = SubtaskType.OrderGallerySubtask; }

    #endregion

    #region InitialStuff

    public void AttachScript(GameObject pGO)
    {
        pGO.AddComponent<OrderGalleryObject>();
    }

    /// <summary>
    /// Out-of-range orders fall back to texture 0, and each call counts one loaded object and
    /// records the texture name.
    /// </summary>
    public virtual Texture2D GetTexture(int pOrder)
    {
        int index = 0;
        mLoadedObjCnt++;

        if ((pOrder < mTextures.Length) && (pOrder >= 0))
        {
            index = pOrder;
        }

        AddInfo("order", mTextures[index].name);
        return mTextures[index];
    }

    protected override void ReplaceProxies()
    {
        mCanvases = GameObject.FindGameObjectsWithTag("ResGalleryObject");

        if (mCanvases != null)
        {
            int len = mCanvases.Length;
            GameObject[] OrderedArray = new GameObject[len];

            // First sorts the canvases by parent tag, so mCanvases[i] is the canvas under
            // Photo{i}.
            for (int i = 0; i < len; i++)
            {
                for (int j = 0; j < len; j++)
                {
                    if (mCanvases[j].transform.parent.tag == "Photo" + i)
                    {
                        OrderedArray[i] = mCanvases[j];
                        break;
                    }
                }
            }

            for (int i = 0; i < len; i++)
            {
                mCanvases[i] = OrderedArray[i];
            }

            int[] RandomPermutation = null;
            bool swapped = true;
            // Draws permutations until at least one index moves, so the photos never start already
            // in order.
            while (swapped)
            {
                RandomPermutation = Permutation(len);

                for (int i = 0; i < len; i++)
                {
                    if (RandomPermutation[i] != i)
                    {
                        swapped = false;
                        break;
                    }
                }
            }

            int tempIndex = 0;
            // The canvas in slot i shows texture p = RandomPermutation[i], gets material
            // CanvasMats[p], has its parent retagged Photo{p}, and is stored at p. With
            // permutation [2,0,1], slot 0 shows texture 2, and mCanvases ends as the canvases of
            // slots 1, 2 and 0. After this, mCanvases[k] always holds the photo of texture k.
            for (int i = 0; i < len; i++)
            {
                tempIndex = RandomPermutation[i];
                mCanvases[i].renderer.sharedMaterial = GalleryGame.INSTANCE.CanvasMats[tempIndex];
                mCanvases[i].renderer.sharedMaterial.mainTexture = GetTexture(tempIndex);
                mCanvases[i].transform.parent.tag = "Photo" + tempIndex;
                AttachScript(mCanvases[i]);
                OrderedArray[tempIndex] = mCanvases[i];
            }

            for (int i = 0; i < len; i++)
            {
                mCanvases[i] = OrderedArray[i];
            }
        }
    }

    protected int[] Permutation(int length)
    {
        int randomNumber = 0;
        bool legal = false;

        int[] result = new int[length];

        for (int i = 0; i < length; i++)
        {
            result[i] = -1;
        }

        // For each position, the loop keeps drawing until it finds a value not used yet. The -1
        // fill lets 0 be drawn for the first slot.
        for (int i = 0; i < length; i++)
        {
            legal = false;
            while (!legal)
            {
                randomNumber = Random.Range(0, length);
                legal = true;

                foreach (int num in result)
                {
                    if (num == randomNumber)
                    {
                        legal = false;
                        break;
                    }
                }

                if (legal)
                {
                    result[i] = randomNumber;
                }
            }
        }

        return result;
    }

    #endregion

    #region MainStuffs

    public bool AreObjectPlaced()
    {
        int cnt = 0;
        foreach (GameObject go in mCanvases)
        {
            // Counts photos that sit in some frame; all must be framed before evaluation.
            if ((go.GetComponent<OrderGalleryObject>().MPlaced) || (go.GetComponent<OrderGalleryObject>().MPlacedCorrectly))
            { cnt++; }
        }
        if (cnt == mCanvases.Length) return true;
        else return false;
    }

    public override void IncreaseSuccessful()
    {
        mSuccessful++;
    }

    public override void Evaluate()
    {
        if (AreObjectPlaced())
        {
            int correct = 0;
            foreach (GameObject go in mCanvases)
            {
                // Every photo counts as played, and each correctly framed one counts as a success.
                IncreasePlayed();
                if (go.GetComponent<OrderGalleryObject>().MPlacedCorrectly) { IncreaseSuccessful(); correct++; }
            }

            if (correct == mCanvases.Length)
            {
                IncreaseSkill(string.Empty);
                FinishedCorrectly();
            }
            else
            {
                FinishedIncorrectly();
            }

            // Touch stays locked for 3.3 seconds while feedback plays.
            TouchManager.LockFor(3.3f);
        } 
        else
        {
            // Not all framed: after half a second of silence, a spoken reminder asks for every
            // photo to be put in a frame.
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);

            PersistentSingleton<AudioManager>.INSTANCE.AddAudio
            (
                "GalleryGame_OrderTask_AllPhotosInFrames",
                new List<IAudioObserver>(),
                true
            );
        }
    }

    public override void FinishedIncorrectly()
    {
        if (evaluating)
        {
            Finished();

            int len = mCanvases.Length;
            bool isReversed = true;
            // Checks for reverse order: with 4 photos, texture 0 in the Photo3 frame, texture 1 in
            // Photo2 and so on.
            for (int i = 0; i < len; i++)
            {
                if (mCanvases[i].GetComponent<OrderGalleryObject>().MFrame.transform.parent.tag != ("Photo" + (len - 1 - i)))
                {
                    isReversed = false;
                }
            }
            if (isReversed)
            {
                // The reversed attempt is wiped from stats, and evaluating stays true so the
                // player can try again after the hint.
                mSuccessful = 0;
                mPlayed = 0;
                ShowSolution(0);
            }
            else
            {
                evaluating = false;
                IsFinished = true;
                DecreaseSkill(string.Empty);
                FeedbackManager.INSTANCE.NegativeFeedback();

                if (Preferences.INSTANCE.showSolution)
                {
                    ShowSolution(1);
                }
                else
                    End();
            }
        }
    }

    public override void ShowSolution(int pChosenSolution)
    {
        switch(pChosenSolution)
        {
            case (int)Solution.SwitchedOrder:
                PersistentSingleton<AudioManager>.INSTANCE.AddAudio
                (
                    "GalleryGame_OrderTask_Solution_StartOnOtherSide",
                    new List<IAudioObserver>()
                    { 
                        PersistentSingleton<TouchManager>.INSTANCE,
                        this
                    }
                );
                break;

            case (int)Solution.ShowRightOrder:
                // The mover's completion calls BackInOptionArea, which chains the second phase.
                MultiMover mover = Proxy.gameObject.AddComponent<MultiMover>();
                mover.Init(BackInOptionArea);
                for (int i = 0; i < mCanvases.Length; ++i)
                {
                    OrderGalleryObject photo = mCanvases[i].GetComponent<OrderGalleryObject>();
                    if (!photo.MPlacedCorrectly)
                    {

                        // Misplaced photos are set to origin depth, then all move home together
                        // with 0.7 passed to Init.
                        photo.transform.position = new Vector3(photo.transform.position.x, photo.transform.position.y, photo.Origin.z);
                        SimpleMover scm = photo.gameObject.AddComponent<SimpleMover>();
                        scm.Init(scm.transform, photo.Origin, 0.7f);
                        mover.Movers.AddLast(scm);
                    }
                }

                mover.Play(MultiMover.MoveType.AllAtOnce);
                break;
        }
        
    }

    public void BackInOptionArea(MultiMover pMultiMover)
    {
        if (pMultiMover == null)
            pMultiMover = Proxy.gameObject.AddComponent<MultiMover>();
        pMultiMover.Movers.Clear();
        // The callback is now EveryThingRight, and each misplaced photo reuses or gets a
        // SimpleMover to fly to its RightFrame one at a time.
        pMultiMover.Init(EveryThingRight);
        for (int i = 0; i < mCanvases.Length; ++i)
        {
            OrderGalleryObject photo = mCanvases[i].GetComponent<OrderGalleryObject>();
            if (!photo.MPlacedCorrectly)
            {
                SimpleMover scm = photo.gameObject.GetComponent<SimpleMover>();
                if (scm == null)
                    scm = photo.gameObject.AddComponent<SimpleMover>();
                scm.Init(scm.transform, photo.RightFrame.transform.position, 0.5f);
                pMultiMover.Movers.AddLast(scm);
            }
        }

        pMultiMover.Play(MultiMover.MoveType.OneByOne);
    }
    public void EveryThingRight(MultiMover pMultiMover)
    {
        // Closing audio, whose end NotifyOnAudioFinish turns into End.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "GalleryGame_OrderTask_Solution_ThisIsRightOrder",
            new List<IAudioObserver>()
            { 
                PersistentSingleton<TouchManager>.INSTANCE,
                this
            }
        );
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "GalleryGame_OrderTask_Solution_StartOnOtherSide")
        {
            // In the reversed case, the last photo holds the Photo0 frame, the right frame for
            // photo 0. Every other photo goes home, which also frees that frame, and photo 0 is
            // moved into it and marked correct.
            GameObject LastFrame = mCanvases[mCanvases.Length - 1].GetComponent<OrderGalleryObject>().MFrame;

            for (int i = mCanvases.Length - 1; i >= 0; --i)
            {
                OrderGalleryObject curOrderGalleryObject = mCanvases[i].GetComponent<OrderGalleryObject>();
                if (curOrderGalleryObject != null)
                {
                    if (i == 0)
                    {
                        curOrderGalleryObject.MFrame.tag = "Frame";
                        curOrderGalleryObject.MFrame.collider.enabled = true;
                        curOrderGalleryObject.MFrame = null;
                        mCanvases[i].transform.position = LastFrame.transform.position;
                        curOrderGalleryObject.MFrame = LastFrame;
                        curOrderGalleryObject.MFrame.collider.enabled = false;
                        curOrderGalleryObject.MPlacedCorrectly = true;
                    }
                    else
                    {
                        curOrderGalleryObject.BackToOrigin();
                    }
                }
            }
        }
        
        else if (pAudioBox.Name == "GalleryGame_OrderTask_Solution_ThisIsRightOrder")
        {
        	End();
        }
    }

    #endregion

    public override void Destroy()
    {
        // DestroyImmediate removes the proxy and its children at once instead of at the end of the
        // frame.
        Object.DestroyImmediate(Proxy.gameObject);
    }
}
