using UnityEngine;
using ESCAPE.SYSTEM;

namespace ESCAPE.UI
{
	/// <summary>
	/// The escape game's UI root: the main object and the camera that touches are cast from.
	/// </summary>
	public class Ui : MonoBehaviour {
		public Main main;
		public Camera UI_camera;
	}
}
