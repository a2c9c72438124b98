/*
 * Turns desktop mouse and keyboard input into moves and attacks for the player's actor. Each frame
 * Update picks mouse or keyboard mode from the settings. In keyboard mode, keys build a
 * camera-relative direction for UpdateDirMove. In mouse mode, a held button (mIsPress, set by
 * OnPress) keeps steering toward the ground point under the cursor, unless the press landed on an
 * enemy. Clicking an enemy, here or through OnAttack, either walks into Skill0 range or selects
 * and attacks it. The mIsAutoApproachingEnemy and mClickOnEnemy flags stop later frames of idle or
 * held input from cancelling that approach or attack.
 */
using UnityEngine;

/// <summary>负责管理主角操控</summary>
public class ActorController : SingletonObject<ActorController>
{
	private bool IsMouseMove()
	{
		var setting = SingletonObject<DataCenterSetting>.Get();
		// Mouse movement needs mouse control turned on and a pressed button that is bound to
		// movement.
		return setting.GetMoveMouseCtrl() && (
			(setting.mouseCtrlMoveLeftKey.value && Input.GetMouseButton(0))
			|| (setting.mouseCtrlMoveRightKey.value && Input.GetMouseButton(1))
		);
	}

	private bool IsMouseSelectTarget()
	{
		return (SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectLeftKey.value && Input.GetMouseButton(0))
			|| (SingletonObject<DataCenterSetting>.Get().mouseCtrlSelectRightKey.value && Input.GetMouseButton(1));
	}

	private void Update()
	{
		// Mobile input is not read here at all.
		if (Util.IsMobile()) return;
		if (SingletonObject<DataCenterSetting>.Get().GetMoveMouseCtrl())
		{
			UpdateMouseMove();
		}
		else
		{
			UpdateKeyMove();
		}
	}

	public void UpdateMouseMove()
	{
		// While the button is held, this repeats a non-click move each frame. It is skipped once
		// the press hit an enemy, so the attack isn't replaced by a ground move.
		if (mIsPress && !mClickOnEnemy)
		{
			OnMouseRightClick(false);
		}
	}

	private void UpdateKeyMove()
	{
		Vector3 inputDir = Vector3.zero;
		if (Input.anyKey)
		{
			// Camera axes are flattened and normalized so input moves along the ground whatever
			// the camera pitch. Opposite keys cancel each other out.
			var tr = SingletonObject<CameraCtrl>.Get().transform;
			mRight = tr.right;
			mRight.y = 0;
			mRight.Normalize();
			mForward = tr.forward;
			mForward.y = 0;
			mForward.Normalize();
			if (Input.GetKey(SingletonObject<DataCenterSetting>.Get().GetShortKeyCode(EShortKey.MoveU)))
			{
				inputDir += mForward;
			}
			if (Input.GetKey(SingletonObject<DataCenterSetting>.Get().GetShortKeyCode(EShortKey.MoveD)))
			{
				inputDir -= mForward;
			}
			if (Input.GetKey(SingletonObject<DataCenterSetting>.Get().GetShortKeyCode(EShortKey.MoveL)))
			{
				inputDir -= mRight;
			}
			if (Input.GetKey(SingletonObject<DataCenterSetting>.Get().GetShortKeyCode(EShortKey.MoveR)))
			{
				inputDir += mRight;
			}	
		}
		// This runs even with no key held, so a zero direction can stop the actor.
		UpdateDirMove(inputDir);
	}

	public void UpdateDirMove(Vector3 dir)
	{
		if (SingletonObject<LevelStartor>.Get().isPaused.value)
		{
			return;
		}
		if (IsControlClosed())
		{
			return;
		}
		Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
		if (dir != Vector3.zero)
		{
			// Any directional input cancels an approach started by clicking an enemy.
			mIsAutoApproachingEnemy = false;
			UnityEngine.AI.NavMeshHit Hit;
			// NavMesh.Raycast returns true when a navmesh edge stops the ray within 100 units,
			// with Hit at that edge. A move is issued only in that case.
			if (UnityEngine.AI.NavMesh.Raycast(selfActor.GetPos(), selfActor.GetPos() + dir * 100, out Hit, -1))
			{
				if (selfActor.curSkillType == EActorSkill.Skill0)
				{
					selfActor.SetCurSkillType(EActorSkill.Null);
				}

				Vector3 nextPos = Vector3.zero;
				// The point from FindNextPos is used when found; otherwise the navmesh edge point
				// is the target.
				if (Util.FindNextPos(selfActor.GetPos(), dir, ref nextPos))
				{
					selfActor.motion.PlayerMove(nextPos);
				}
				else
				{
					selfActor.motion.PlayerMove(Hit.position);
				}
			}
		}
		else if (!mIsAutoApproachingEnemy)
		{
			selfActor.motion.StopMove();
		}
	}

	/// <summary>获取鼠标射线与Terrain碰撞点</summary>
	public Vector3 GetTerrainHitPoint()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float enter;
		// The mouse ray meets the y = 0 plane, so terrain height is ignored. A ray parallel to the
		// plane or pointing away from it gives Vector3.zero.
		if (mHitPlane.Raycast(ray, out enter))
		{
			return ray.origin + ray.direction * enter;
		}
		return Vector3.zero;
	}

	public void OnAttack(Actor targetActor)
	{
		if (targetActor == null)
		{
			return;
		}

		Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;

		Actor clickActor = targetActor;
		if (clickActor != null && selfActor.IsEnemy(clickActor))
		{
			ConfigSkill skillInfo = selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
			// Without a Skill0 config the range is 0, and the actor walks right up to the target's
			// position.
			float skillRange = skillInfo == null ? 0 : skillInfo.range;
			float dis = Util.VecDis(clickActor.GetPos(), selfActor.GetPos());
			if (dis > skillRange)
			{
				Vector3 dir = (clickActor.GetPos() - selfActor.GetPos()).normalized;
				// The actor stops exactly at range. A target 10 away with range 3 gives a point 7
				// along the line, 3 short of the target.
				Vector3 nextPos = selfActor.GetPos() + dir * (dis - skillRange);
				if (selfActor.curSkillType == EActorSkill.Skill0)
				{
					selfActor.SetCurSkillType(EActorSkill.Null);
				}
				selfActor.motion.PlayerMove(nextPos);
				// This flag keeps the no-input branch in UpdateDirMove from stopping the approach.
				mIsAutoApproachingEnemy = true;
			}
			else
			{
				SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(clickActor);
				selfActor.AttackTarget(clickActor);
				// Marks the press as on an enemy, so held-button updates don't turn it into a
				// ground move.
				mClickOnEnemy = true;
			}
		}
	}

	public void OnMouseRightClick(bool isClick)
	{
		if (SingletonObject<LevelStartor>.Get().isPaused.value)
		{
			return;
		}

		var actorMgr = SingletonObject<ActorMgr>.Get();
		if (IsControlClosed())
		{
			return;
		}

		// 如果鼠标点击在可攻击目标上, 设定角色以此为目标持续攻击
		var selfActor = actorMgr.selfActor;
		// Only an actual press with a select-bound button checks for an enemy under the cursor.
		if (isClick && IsMouseSelectTarget())
		{
			var clickActor = SingletonObject<ActorSelectionMgr>.Get().GetMouseOverActor();
			if (clickActor != null && selfActor.IsEnemy(clickActor))
			{
				ConfigSkill skillInfo = selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
				float skillRange = skillInfo == null ? 0 : skillInfo.range;
				float dis = Util.VecDis(clickActor.GetPos(), selfActor.GetPos());
				if (dis > skillRange)
				{
					Vector3 dir = (clickActor.GetPos() - selfActor.GetPos()).normalized;
					Vector3 nextPos = selfActor.GetPos() + dir * (dis - skillRange);
					if (selfActor.curSkillType == EActorSkill.Skill0)
					{
						selfActor.SetCurSkillType(EActorSkill.Null);
					}
					selfActor.motion.PlayerMove(nextPos);
					mIsAutoApproachingEnemy = true;
				}
				else
				{
					SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(clickActor);
					selfActor.AttackTarget(clickActor);
					mClickOnEnemy = true;
				}
				// An enemy under the cursor uses up the click, so the ground move below is
				// skipped.
				return;
			}
		}

		// Anything other than an enemy click clears the flag, so held-button moves resume.
		mClickOnEnemy = false;
		if (IsMouseMove())
		{
			Vector3 point = GetTerrainHitPoint();
			// Ground points within 0.1 units of the actor cause no move.
			if (Util.VecDis(point, selfActor.GetPos()) > 0.1f)
			{
				// 如果点击地面换武器 则触发以普通武器完成跟随
				if (selfActor.curSkillType == EActorSkill.Skill0)
				{
					selfActor.SetCurSkillType(EActorSkill.Null);
				}
				selfActor.motion.PlayerMove(point);

				// The ground effect plays only on the initial press, not on each held frame.
				if (isClick)
				{
					PlayGroundClickEffect(point);
				}
			}
		}
	}

	private void PlayGroundClickEffect(Vector3 pos)
	{
		ResLoader.LoadFromAllAsync("EffectPublic", "GroundClick", (GameObject eff) =>
		{
			eff.transform.position = pos;
		});
	}

	public void OnPress(bool isPress)
	{
		if (Util.IsMobile()) return;
		// A press issues an immediate click. Release only clears mIsPress, which ends the
		// per-frame repeats in UpdateMouseMove.
		mIsPress = isPress;
		if (mIsPress)
		{
			OnMouseRightClick(true);
		}
	}

	private bool IsControlClosed()
	{
		UIWindow npcWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCShopWindow);
		// The Unity object bool check counts a destroyed window the same as a missing one.
		if(npcWindow && npcWindow.IsVisible())
		{
			return true;
		}

		UIWindow statueWindow = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCStatueWindow);
		if(statueWindow && statueWindow.IsVisible())
		{
			return true;
		}

		Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
		if (selfActor == null)
		{
			return true;
		}
		// Control is closed while the model or motion can't be interrupted, while the actor is
		// frozen, or while its own control flag is set.
		if (!selfActor.nodeModel.IsInterruptable() || !selfActor.motion.IsInterruptable() || selfActor.property.freeze || selfActor.isControlClosed)
		{
			return true;
		}
		return false;
	}

	private bool mIsPress;
	private Plane mHitPlane = new Plane(Vector3.up, Vector3.zero);  // world y = 0 plane
	private Vector3 mForward;
	private Vector3 mRight;
	private bool mClickOnEnemy = false;

	private bool mIsAutoApproachingEnemy;
}
