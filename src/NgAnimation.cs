/*
 * Static helpers that treat an Animation component's states as a list ordered by enumeration. One
 * returns the state at a position. The other swaps the clip at a position and re-appends the later
 * clips after the new one in their old order.
 */
using UnityEngine;

public class NgAnimation
{
	/// <summary>
	/// 用srcClip替换tarAnimation中指定位置的动画
	/// 该位置之后的动画移除后重新添加到srcClip之后
	/// </summary>
	/// <param name="tarAnimation">Animation Component</param>
	/// <param name="tarIndex">position of srcClip in tarAnimation</param>
	/// <param name="srcClip">animation clip</param>
	/// <returns></returns>
	public static AnimationClip SetAnimation (Animation tarAnimation , int tarIndex , AnimationClip srcClip) {

		int nCount = 0;
		// The array is two slots longer than the clips after tarIndex. With 5 clips and tarIndex
		// 1, it holds clips 2 to 4 in slots 0 to 2 and leaves slots 3 and 4 null; null slots are
		// skipped below.
		AnimationClip[] tempClips = new AnimationClip[tarAnimation.GetClipCount() - tarIndex + 1];

		AnimationClip tarClip = null;
		foreach(AnimationState myAnimationState in tarAnimation)
		{
			if ( tarIndex == nCount )
				tarClip = myAnimationState.clip;
			
			if ( tarIndex < nCount )
			{
				tempClips[nCount - tarIndex - 1] = myAnimationState.clip;
			}
			
			
			nCount ++ ;
		}
		
		// If tarIndex is at or past the clip count, nothing is removed and srcClip is simply
		// appended.
		if ( tarClip != null )
			tarAnimation.RemoveClip( tarClip );
		for (int i=0; i<tempClips.Length; i++ )
		{
			if ( tempClips[i] != null )
				tarAnimation.RemoveClip( tempClips[i] );
		}

		// Removing before adding puts srcClip and then the saved clips at the end of the
		// enumeration order.
		tarAnimation.AddClip( srcClip , srcClip.name );
		
		for (int i=0; i<tempClips.Length; i++ )
		{
			if ( tempClips[i] == null )
				continue;
			tarAnimation.AddClip( tempClips[i] , tempClips[i].name );
		}
		return srcClip;
	}

	/// <summary>
	/// 根据index获得animation中的animationState
	/// </summary>
	/// <returns></returns>
	/// <param name="anim">Animation Component</param>
	/// <param name="nIndex">index</param>
	public static AnimationState GetAnimationByIndex(Animation anim , int nIndex ) {

		// Returns null when nIndex is negative or not below the clip count.
		int nCount = 0;
		foreach(AnimationState myAnimationState in anim)
		{
			if (nIndex == nCount)
			{
				
				return myAnimationState;
			}
			
			nCount ++ ;
		}
		
		return null;
	}
}
