// Stand-in for the Unity engine's physics: rigidbodies that move their object each frame, and
// sphere colliders whose overlaps the frame loop reports as OnTriggerEnter.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		internal Vector3 velocity;

		// A force over one 0.02 s physics step, on a mass of 1.
		public void AddForce (Vector3 force) => velocity += force * 0.02f;

		internal void Step ()
		{
			if (useGravity)
				velocity.y -= 9.81f * Time.deltaTime;
			transform.localPosition += velocity * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
}
