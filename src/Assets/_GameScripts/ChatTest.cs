/*
 * Declares an empty MonoBehaviour with no members.
 */
using UnityEngine;

namespace ChatSystem
{
	public class ChatTest : MonoBehaviour
	{

	}
}
