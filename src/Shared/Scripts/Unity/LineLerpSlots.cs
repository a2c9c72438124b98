/*
 * Editor gizmo that draws lines between the slot transforms and a sphere at the weighted point
 * along them.
 */
using UnityEngine;

public class LineLerpSlots : MonoBehaviour
{
	[Range(0.0f, 1.0f)]
	public float weight;
	public Transform[] slots;

	private LineLerp mLineLerp;

	void OnDrawGizmos()
	{
		// Points are captured only once, so slots moved after the first draw leave the sphere on
		// the old path.
		if (mLineLerp == null)
		{
			mLineLerp = new LineLerp();
			foreach(var slot in slots)
				mLineLerp.AddPoint(slot.position);
		}

		for(int i = 0; i < slots.Length - 1; ++i)
		{
			Gizmos.DrawLine (slots [i].position, slots [i + 1].position);
		}

		Vector3 dir = Vector3.zero;
		Gizmos.DrawSphere(mLineLerp.GetPoint (weight, ref dir), 0.1f);
	}
}
