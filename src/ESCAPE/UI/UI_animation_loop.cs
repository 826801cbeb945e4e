using UnityEngine;

namespace ESCAPE.UI
{
	/// <summary>
	/// Attached to every block group; nothing reads a member of it.
	/// </summary>
	public class UI_animation_loop : MonoBehaviour {
	}
}
