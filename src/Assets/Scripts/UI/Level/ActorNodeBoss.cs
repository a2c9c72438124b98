/*
 * Stages a boss entrance and death camera around the boss's own appearCamera. Start runs the
 * entrance coroutine, which pauses the game and switches the camera. It slows, then freezes, the
 * Appear animation while the boss info window is shown, and finally calls ExitShow to undo the
 * pause, camera and layer changes. The dying callbacks aim the camera at appearCamera for the
 * death and release it afterwards. OnDisable releases the camera only if it still follows this
 * boss's camera.
 */
using UnityEngine;
using System.Collections;

public class ActorNodeBoss : ActorSubNode
{
	public float showUIDelayTime = 1f;
	public float hideUIDelayTime = 0.1f;
	public bool showDieAnimation = true;


	void Start () 
	{
        if (actor.showBossAppearAnimation || Constant.isDebugLevel)
        {
            StartCoroutine(CoAppear());
        }
	}


	IEnumerator CoAppear()
	{
		// Waiting until the end of the frame lets the rest of the scene start before the game is
		// paused.
		yield return new WaitForEndOfFrame();

		Util.SetPause(true);
		Animator animator = actor.nodeModel.animator;
		Camera appearCamera = actor.nodeModel.appearCamera;
		if (appearCamera != null && animator != null)
		{
			animator.CrossFade("Appear", 0.01f);
			SingletonObject<CameraCtrl>.Get().SetFollowCameraSlot(appearCamera);
		}

		// With the default showUIDelayTime of 1, the sequence lasts 1 + 1 + 3 = 5 seconds before
		// ExitShow runs.
		yield return new WaitForSeconds(showUIDelayTime);
		animator.speed = 0.3f;

		yield return new WaitForSeconds(1);
		animator.speed = 0f;
		actor.nodeUI.ShowBossInfoWindow();

		yield return new WaitForSeconds(3);
		animator.speed = 1f;



		actor.nodeUI.HideBossInfoWindow();
		ExitShow();

		if (SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
			Net.Get().SendCG_ActionPoint_Msg(EClientPoint.boss出场动画播完);
	}


	public void OnDyingStart()
	{
		// The guide point is sent before the showDieAnimation check, so it is sent even when the
		// death camera is skipped.
		if (SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
			Net.Get().SendCG_ActionPoint_Msg(EClientPoint.玩家击杀boss);

		if (!showDieAnimation)
		{
			return;
		}

		actor.ResetToInitialRotation();
		Camera appearCamera = actor.nodeModel.appearCamera;
		if (appearCamera != null)
		{
			SingletonObject<CameraCtrl>.Get().SetFollowCameraSlot(appearCamera);
		}
	}


	public void OnDyingEnd()
	{
		if (!showDieAnimation)
		{
			return;
		}

		if (actor.nodeModel.appearCamera != null)
		{
			SingletonObject<CameraCtrl>.Get().SetFollowCameraSlot(null);
		}
	}


	void OnDisable()
	{

		// The comparison keeps this boss from clearing a camera slot that now belongs to something
		// else.
		if (SingletonObject<CameraCtrl>.Get() != null && SingletonObject<CameraCtrl>.Get().followCameraSlot==actor.nodeModel.appearCamera)
		{

            SingletonObject<CameraCtrl>.Get().SetFollowCameraSlot(null);
		}
	}

	
	/// <summary>
	/// Public, so it can end the entrance early. It undoes the pause, camera, blur and boss camera,
	/// and puts renderers back on the Actor layer.
	/// </summary>
	public void ExitShow()
	{
		Util.SetPause(false);
		SingletonObject<CameraCtrl>.Get().SetFollowCameraSlot(null);
		SingletonObject<CameraCtrl>.Get().nodePostEffect.SetBlurEnabled(false, false);
		if (SingletonObject<CameraCtrl>.Get().cameraBoss != null)
			SingletonObject<CameraCtrl>.Get().cameraBoss.gameObject.SetActive(false);			// 关闭登场摄像机
		actor.nodeModel.SetLayer("Actor");
	}
}
