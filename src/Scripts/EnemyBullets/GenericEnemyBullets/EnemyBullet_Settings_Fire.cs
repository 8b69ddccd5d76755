/*
 * Maps a fire enemy bullet's animation states to sprite clips; each bounce state plays its bounce
 * clip once and then, through resetAnimToIdle, returns to the Fire_Idle loop and the enemyIsIdle
 * state.
 */
using UnityEngine;

public class EnemyBullet_Settings_Fire : EnemyBullet_Settings_Base
{
	public override void setAnimationClip(animationStates newState)
	{
		currentAnimationState = newState;
		switch (currentAnimationState)
		{	
			case animationStates.enemyIsIdle:
			SpriteHelper.playClip(animator, "Fire_Idle");
			animator.PlayFromFrame(1);
			break;

			case animationStates.enemyIsDying:
			SpriteHelper.playClip(animator, "Fire_Dissipate");
			animator.PlayFromFrame(1);
			break;

			case animationStates.enemyIsBouncingOnGround:
			SpriteHelper.playClip(animator, "Fire_Bounce_FloorCeiling");
			animator.PlayFromFrame(1);
			resetAnimToIdle();
			break;

			// Roof bounces reuse the floor bounce clip.
			case animationStates.enemyIsBouncingOnRoof:
			SpriteHelper.playClip(animator, "Fire_Bounce_FloorCeiling");
			animator.PlayFromFrame(1);
			resetAnimToIdle();
			break;

			case animationStates.enemyIsBouncingOnWall:
			SpriteHelper.playClip(animator, "Fire_Bounce_Wall");
			animator.PlayFromFrame(1);
			resetAnimToIdle();
			break;

		}
	}

	public override void resetAnimToIdle()
	{
		// The callback removes itself, so it acts only when the clip that queued it completes.
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			SpriteHelper.playClip(animator, "Fire_Idle");
			currentAnimationState = EnemyBullet_Settings_Base.animationStates.enemyIsIdle;
			animator.AnimationCompleted = null;
		};
	}

}
