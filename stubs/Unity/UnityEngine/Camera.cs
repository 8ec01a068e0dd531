// Stand-in for UnityEngine.Camera: renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		public float orthographicSize { get; set; } = 1f;
		public bool orthographic { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
	}
}
