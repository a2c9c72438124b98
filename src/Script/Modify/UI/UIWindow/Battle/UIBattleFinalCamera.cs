/*
 * Displays the player's own actor in the battle result view: enabling this object spawns a copy of
 * the self actor asynchronously under it and positions the camera, and disabling it removes the
 * actor. The success or failure result picks an idle or death animation.
 */
using UnityEngine;

public class UIBattleFinalCamera : MonoBehaviour
{
	public Camera actorCamera;

	private Actor mActor;
	private bool? mIsSuccess;	// 演员生成前设置的结果, 生成后再播放
	
	private void OnEnable()
	{
		OnEnableAsync();
	}
	private async void OnEnableAsync()
	{
		if (SingletonObject<ActorMgr>.Get() != null &&
		    SingletonObject<ActorMgr>.Get().selfActor != null)
		{
			//Await 演员的生成
			mActor = await SingletonObject<ActorMgr>.Get().CreateActor(SingletonObject<ActorMgr>.Get().selfActor.actorInfo.id);
			//演员只有在生成在场景中才能接着往下执行
			if (mActor != null)
			{
				mActor.transform.parent = transform;
				// Resets the actor's local transform under this object before the fixed -20 degree
				// turn is applied.
				mActor.transform.Reset();
				mActor.transform.localRotation = Quaternion.AngleAxis(-20f, Vector3.up);
				mActor.nodeMtrlList.SetIsOutline(false);
				mActor.nodeMtrlList.SetIsProjShadow(false);
				if (mActor.actorInfo.id ==3)
				{
					SetCameraPos(3.3f);
				}
				else
				{
					SetCameraPos(1.6f);
				}
				if (mIsSuccess.HasValue)
				{
					SetProperty(mIsSuccess.Value);
				}
			}
		}
	}

	private void OnDisable()
	{
		if (SingletonObject<ActorMgr>.Get() != null &&
		    mActor != null)
		{
			SingletonObject<ActorMgr>.Get().RemoveActorImmediate(mActor);
			// Cleared so a later SetProperty does not touch a removed actor.
			mActor = null;
		}
	}

	private void SetCameraPos(float z)
	{
		Vector3 pos = actorCamera.transform.localPosition;
		pos.z = z;
		actorCamera.transform.localPosition = pos;
	}

	public void SetProperty(bool isSuccess)
	{
		// Stored even with no actor yet because CreateActor may still be pending; OnEnableAsync
		// replays it after spawning.
		mIsSuccess = isSuccess;
		if (mActor != null)
		{
			if (isSuccess)
			{
                mActor.nodeModel.animator.Play("Idle");
            }
            else
			{
				mActor.nodeModel.SetAnimatorDeath(true);
				mActor.nodeModel.animator.Play("DeathWeek");
			}
		}
	}
}
