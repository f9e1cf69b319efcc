using UnityEngine;

/// <summary>
/// Vrh koji se prevlaci na model.
/// </summary>
public class ModelTop : DragAndDrop
{
	#region Fields

    /// <summary>
    /// Predmet na koji smo spremni da stavimo vrhove.
    /// Model na koji se stavlja top.
    /// </summary>
    private GameModel mGameModel;

    #endregion

    #region Proprties

    /// <summary>
    /// Predmet na koji smo spremni da stavimo vrhove.
    /// Model na koji se stavlja top.
    /// </summary>
    public GameModel GameModel
    {
        get
        {
            return mGameModel;
        }
        set
        {
            mGameModel = value;
        }
    }

    /// <summary>
    /// Da li je postavljen na pravo mesto.
    /// </summary>
    public bool PlacedCorrectly
    {
        get
        {
            if(GameModel != null)
            {
                return AreTwoTopsSame(GameModel.TopLevel, Trans);
            }
            return false;
        }
    }

    #endregion

    #region System

    /// <summary>
    /// Kada smo otpustili top.
    /// </summary>
    public override void NoMoreTouchOnMe()
    {
        if (mFollow)
        {
            base.NoMoreTouchOnMe();
            
            if (mGameModel != null)
            {
                // The drop counts only when the top's pivot lies inside the model's collider
                // bounds; a drop merely touching the trigger is not enough.
                if (mGameModel.collider.bounds.Contains(transform.position)) 
                {
                    transform.position = GameModel.TopLevel.position;
                    // Disabling the collider stops a second top from being dropped onto the same
                    // model until this one is picked up again.
                    mGameModel.collider.enabled = false;
                }
                else
                {
                    // The reference is cleared before returning so that MovedToOrigin does not
                    // re-enable a collider this top never disabled.
                    mGameModel = null;
                    BackToOrigin();
                }
            }
            else
            {
                BackToOrigin();
            }
        }
    }

    /// <summary>
    /// Kada smo dodirnuli top.
    /// </summary>
    public override void OnTouchBegan()
    {
        if (!SomeChosen)
        {
            SomeChosen = mFollow = true;
            // Picking the top up frees the model it sat on, so its collider comes back on and it
            // can take a top again.
            if(mGameModel != null)
            {
                mGameModel.collider.enabled = true;
            }
            mGameModel = null;
        }
    }

    /// <summary>
    /// Da li je usao u trigger.
    /// </summary>
    /// <param name="pOther">U koji je usao.</param>
    private void OnTriggerEnter(Collider pOther)
    {
        InTrigger(pOther);
    }
    
    /// <summary>
    /// Kada je u trigger-u.
    /// </summary>
    /// <param name="pOther">sa kojim je u dodiru.</param>
    private void OnTriggerStay(Collider pOther)
    {
        InTrigger(pOther);
    }
    
    /// <summary>
    /// Kada je u trigger-u.
    /// </summary>
    /// <param name="pOther">sa kojim je u dodiru.</param>
    protected void InTrigger(Collider pOther)
    {
        // Only a dragged top looks, and only at tagged colliders, so untagged scenery never
        // becomes a drop target and a placed top keeps its model.
        if(mFollow && pOther.tag != "Untagged")
        {
            mGameModel = pOther.gameObject.GetComponent<GameModel>();
            // A model whose own TopLevel is already active is treated as occupied and rejected as
            // a target.
            if(mGameModel != null && mGameModel.TopLevel.gameObject.activeSelf)
            {
                mGameModel = null;
            }
        }
    }

    #endregion 

    #region IDragable

    /// <summary>
    /// Kada je vracen natrag na pocetno mesto.
    /// </summary>
    /// <param name="pThis">Ovaj objekat.</param>
    public void MovedToOrigin(Transform pThis)
    {
        if(mGameModel != null)
        {
            mGameModel.collider.enabled = true;
        }
        mGameModel = null;
    }

    #endregion

    #region Help routines

    /// <summary>
    /// Provera da li su 2 vrha ista.
    /// </summary>
    /// <returns><c>true</c>, ako su, ne inace.</returns>
    /// <param name="pFirstTop">Prvi vrh.</param>
    /// <param name="pSecondTop">Drugi vrh.</param>
    public static bool AreTwoTopsSame(Transform pFirstTop, Transform pSecondTop)
    {
        if (pFirstTop == null || pSecondTop == null)
        {
            return false;
        }

        // Tops match only if their names are equal, their Euler angles agree within 1 degree and
        // their world scales agree within 0.01.
        if (pFirstTop.name != pSecondTop.name)
        {
            return false;
        }

        if (!MyMath.Approximately(pFirstTop.rotation.eulerAngles, pSecondTop.rotation.eulerAngles, 1f))
        {
            return false;
        }

        if (!MyMath.Approximately(pFirstTop.lossyScale, pSecondTop.lossyScale, 0.01f))
        {
            return false;
        }
        return true;
    }

    #endregion
}
