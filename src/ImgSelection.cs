/*
 * Builds a generic five-slot carousel: a linked list of keys, a current node with two neighbours
 * on each side found with wrap-around, and a square button for each slot. Subclasses fill mList,
 * mCurrentNode and mElementCounter, then override FillImgFrames to supply textures,
 * OnOptionChanged to react to a new choice, and CurrentAction for clicks on the centre. On each
 * ShowImgSelection call it relinks the neighbours, fills the frames, draws the buttons and moves
 * the current node to whichever side image was clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImgSelection<T> : SideSelection
{
	#region PROTECTED VAR
	protected Texture2D mNextImg;
	protected Texture2D mNextNextImg;
	
	protected Texture2D mImg;
	
	protected Texture2D mPrevImg;
	protected Texture2D mPrevPrevImg;
	
	
	protected LinkedList<T> mList;
	
	//pointers on (int or string) elements in pattern mList
	protected LinkedListNode<T> mPrevNode;
	protected LinkedListNode<T> mPrevPrevNode;
	protected LinkedListNode<T> mCurrentNode;
	protected LinkedListNode<T> mNextNode;
	protected LinkedListNode<T> mNextNextNode;
	
	protected ImgDictionary mImages;
	
	protected Rect mPrevPrevButton;
	protected Rect mPrevButton;
	protected Rect mCurrentButton;
	protected Rect mNextButton;
	protected Rect mNextNextButton;
	#endregion
	
	#region PROTECTED VAR
	
	/// <summary>
	/// Must equal mList.Count; it decides which side buttons are drawn.
	/// </summary>
	protected int mElementCounter;
	
	protected string mLabelOfSelected;
	#endregion

	//---------------------------------------------------------
	#region GUI FUNCTION
	public virtual void Start()
	{
		//called from inherited class
	}
	
	public virtual void ShowImgSelection()
	{	if(mElementCounter > 0)
		{	LinkVisibleNodes();
			FillImgFrames();
			
			// Thresholds keep wrapped duplicates off screen: with 2 items only next is drawn (prev
			// would be the same node), 3 adds prev, 4 adds next-next and 5 adds prev-prev.
			if(mElementCounter > 4 && GUI.Button(mPrevPrevButton,mPrevPrevImg,"imgSelection"))
			{	mCurrentNode = mPrevPrevNode;
				OnOptionChanged();
			}
			if(mElementCounter > 2 && GUI.Button(mPrevButton,mPrevImg,"imgSelection"))
			{	mCurrentNode = mPrevNode;
				OnOptionChanged();
			}
			
			if(GUI.Button(mCurrentButton,mImg,"imgSelection"))
			{	CurrentAction();
			}
			
			if(mElementCounter > 1 && GUI.Button(mNextButton,mNextImg,"imgSelection"))
			{	mCurrentNode = mNextNode;
				OnOptionChanged();
			}
			if(mElementCounter > 3 && GUI.Button(mNextNextButton,mNextNextImg,"imgSelection"))
			{	mCurrentNode = mNextNextNode;
				OnOptionChanged();
			}
		}
	}

	//---------------------------------------------------------
	protected virtual void InitRects(float pLeft = 4.0f, float pTop = 25.0f, float pScale = 1.0f)
	{	float xOff = 0.0f;		float yOff = 33.6f;
		mPrevPrevButton = GUIManager.SqrByPercent(pLeft + xOff * pScale, pTop + yOff * pScale, 9.0f * pScale);
		
		xOff = 11.0f;							yOff = 19.25f;
		mPrevButton = GUIManager.SqrByPercent(pLeft + xOff * pScale, pTop + yOff * pScale, 18.0f * pScale);

		xOff = 31.0f;	yOff = 0.0f;
		mCurrentButton = GUIManager.SqrByPercent(pLeft + xOff * pScale, pTop + yOff * pScale, 30.0f * pScale);
		
		xOff = 63.0f;							yOff = 19.25f;
		mNextButton = GUIManager.SqrByPercent(pLeft + xOff * pScale, pTop + yOff * pScale, 18.0f * pScale);
		
		xOff = 83.0f;							yOff = 33.6f;
		mNextNextButton = GUIManager.SqrByPercent(pLeft + xOff * pScale, pTop + yOff * pScale, 9.0f * pScale);
	}
	#endregion
	
	//---------------------------------------------------------
	#region SIDESELECTION - override functions
	public override void ShiftLeft()
	{	mCurrentNode = mNextNode;
		OnOptionChanged();
	}
	
	public override void ShiftRight()
	{	mCurrentNode = mPrevNode;
		OnOptionChanged();
	}
	#endregion

	//---------------------------------------------------------
	#region PSEUDO-VIRTUAL FUNCTION
	public virtual void CurrentAction()
	{
		
	}
	
	/// <summary>
	/// Wraps at both ends: for A, B, C with current A, prev is C, prev-prev B, next B and next-next
	/// C. With one item all five are the same node, and mCurrentNode must not be null.
	/// </summary>
	public virtual void LinkVisibleNodes()
	{	if(mCurrentNode.Previous == null)
		{	mPrevNode = mList.Last;
		}
		else
		{	mPrevNode = mCurrentNode.Previous;
		}

		if(mPrevNode.Previous == null)
		{	mPrevPrevNode = mList.Last;
		}
		else
		{	mPrevPrevNode = mPrevNode.Previous;
		}

		if(mCurrentNode.Next == null)
		{	mNextNode = mList.First;
		}
		else
		{	mNextNode = mCurrentNode.Next;
		}

		if(mNextNode.Next == null)
		{	mNextNextNode = mList.First;
		}
		else
		{	mNextNextNode = mNextNode.Next;
		}
	}
	
	public virtual void FillImgFrames()
	{	
	
	}
	
	public virtual void OnOptionChanged()
	{	
		
	}
	#endregion
}
