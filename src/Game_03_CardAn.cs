using UnityEngine;
using Spine;

public class Game_03_CardAn : ChAn
{
	public Game_03_Obj Obj;

	/// <summary>
	/// Each Ch starts its animation on a fresh state (ChAn re-initializes the SkeletonAnimation), so
	/// a Complete handler added here hears only the animation started just before it.
	/// </summary>
	[ContextMenu("open")]
	public void Open()
	{
		Ch("A", false, 1f);
		Obj.Coll.enabled = false;
		// Shows the card face only after the flip animation named "A" finishes.
		An.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) => {
			Ch (Obj.A);
		};
	}
	
	[ContextMenu("close")]
	public void Close()
	{
		// The closing animation's name is the face name prefixed with "_".
		Ch("_" + Obj.A, false, 1f);
		An.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) => {
			_Close();
		};
	}

	/// <summary>
	/// The collider comes back only after the "_A" animation ends, so the card cannot be pressed
	/// while it is closing.
	/// </summary>
	private void _Close(){
		Ch ("_A");
		An.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) => {
			Obj.Coll.enabled = true;
		};
	}
}
