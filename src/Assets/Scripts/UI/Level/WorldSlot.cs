/*
 * Pins a model child to a world point. SetWorldSlot adds the local offset taken on the first call
 * to the given position, and LateUpdate puts the object back there every frame.
 */
using UnityEngine;

// 世界点位：模型上的子节点，激活后停在角色出生点附近的世界位置，不再随角色移动
public class WorldSlot : MonoBehaviour
{
	Vector3 mOffset;				// 激活前相对模型的位置
	bool mOffsetSaved = false;
	Vector3 mWorldPos;
	bool mActive = false;

	public void SetWorldSlot(Vector3 bornPos)
	{
		if (!mOffsetSaved)
		{
			mOffset = transform.localPosition;
			mOffsetSaved = true;
		}
		mWorldPos = bornPos + mOffset;
		mActive = true;
		transform.position = mWorldPos;
	}

	void LateUpdate()
	{
		if (mActive)
		{
			transform.position = mWorldPos;
		}
	}
}
