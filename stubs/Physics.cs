// Stand-in for Unity's physics and camera: box colliders, rigidbodies, raycasts, trigger/collision messages, camera rays.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		// The box in world space, rotation ignored.
		internal abstract void GetBox(out Vector3 min, out Vector3 max);

		// The Rigidbody on its object or a parent, which carries it as in Unity.
		internal Rigidbody body { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override void GetBox(out Vector3 min, out Vector3 max) {
			Vector3 scale = transform.localScale;
			for (Transform up = transform.parent; up != null; up = up.parent)
				scale = new Vector3(scale.x * up.localScale.x, scale.y * up.localScale.y, scale.z * up.localScale.z);
			Vector3 half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f;
			Vector3 middle = transform.position + center;
			min = middle - half;
			max = middle + half;
		}
	}

	public class Collision {
		public Collider collider;

		internal Collision(Collider collider) {
			this.collider = collider;
		}
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 force) {
			this.force += force;
		}

		// Turning is not simulated: the force acts on the body as a whole.
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			this.force += force;
		}

		// One step: the forces given since the last step, gravity, then the move.
		internal void Move(float step) {
			if (!isKinematic) {
				velocity += force / mass * step;
				if (useGravity)
					velocity += new Vector3(0f, -9.81f * step, 0f);
				transform.position += velocity * step;
			}
			force = new Vector3();
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;

		// The object of the Rigidbody that carries the collider, else the collider's own, as in Unity.
		public Transform transform {
			get {
				if (collider == null)
					return null;
				Rigidbody body = collider.body;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public static partial class Physics {
		// Pairs of colliders touching since an earlier step.
		class Contact {
			public Collider a, b;
			public bool trigger, fresh = true;

			public bool Is(Collider x, Collider y) {
				return (ReferenceEquals(a, x) && ReferenceEquals(b, y)) || (ReferenceEquals(a, y) && ReferenceEquals(b, x));
			}

			public void Send(string message, bool ended) {
				Deliver(a, b, message, ended);
				Deliver(b, a, message, ended);
			}

			// To the collider's object, and to its Rigidbody's object when that is another one.
			static void Deliver(Collider to, Collider other, string message, bool ended) {
				if (ended && (to == null || !to.gameObject.activeInHierarchy))
					return;
				object value = message == "OnCollisionEnter" ? (object)new Collision(other) : other;
				to.gameObject.SendMessage(message, value);
				Rigidbody body = to.body;
				if (body != null && body.gameObject != to.gameObject)
					body.gameObject.SendMessage(message, value);
			}
		}

		static List<Contact> contacts = new List<Contact>();

		// Triggers are not hit (the project's queries-hit-triggers setting is off): the gun's ray passes its own bullets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			foreach (Collider collider in Live().FindAll(c => !c.isTrigger)) {
				Vector3 min, max;
				collider.GetBox(out min, out max);
				float distance = Enter(origin, dir, min, max);
				if (distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance)) {
					hitInfo.collider = collider;
					hitInfo.distance = distance;
					hitInfo.point = origin + dir * distance;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		// Once per fixed step: bodies move, then touching pairs get their messages.
		internal static void Step(float step) {
			foreach (Rigidbody body in All<Rigidbody>())
				body.Move(step);
			List<Collider> colliders = Live();
			List<Contact> touching = new List<Contact>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.body, bodyB = b.body;
					if ((bodyA == null && bodyB == null) || ReferenceEquals(bodyA, bodyB) || !Overlap(a, b))
						continue;
					Contact contact = contacts.Find(c => c.Is(a, b));
					touching.Add(contact ?? new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger });
				}
			List<Contact> ended = contacts.FindAll(c => !touching.Contains(c));
			contacts = touching;
			foreach (Contact contact in touching) {
				if (contact.trigger)
					contact.Send(contact.fresh ? "OnTriggerEnter" : "OnTriggerStay", false);
				else if (contact.fresh)
					contact.Send("OnCollisionEnter", false);
				contact.fresh = false;
			}
			foreach (Contact contact in ended)
				if (contact.trigger)
					contact.Send("OnTriggerExit", true);
		}

		// Every component of that type on an active scene object.
		static List<T> All<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Objects)
				if (go.transform.parent == null)
					foreach (T component in go.GetComponentsInChildren<T>())
						if (component.gameObject.activeInHierarchy)
							found.Add(component);
			return found;
		}

		static List<Collider> Live() {
			return All<Collider>().FindAll(c => c.enabled);
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 minA, maxA, minB, maxB;
			a.GetBox(out minA, out maxA);
			b.GetBox(out minB, out maxB);
			return minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y && minA.z <= maxB.z && minB.z <= maxA.z;
		}

		// How far along the ray it enters the box; -1 when it misses the box or starts inside it.
		static float Enter(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max) {
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0f) {
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1f;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0f ? near : -1f;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in Engine.Objects)
					if (go.activeInHierarchy && go.CompareTag("MainCamera")) {
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled)
							return camera;
					}
				return null;
			}
		}

		public Ray ViewportPointToRay(Vector3 point) {
			return new Ray(transform.position, Toward(point));
		}

		// z is the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 point) {
			return transform.position + Toward(point) * point.z;
		}

		// From the camera to the viewport point, one unit forward; vertical field of view, aspect 16:9.
		Vector3 Toward(Vector3 point) {
			float height = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
			Vector3 side = new Vector3((point.x * 2f - 1f) * height * 16f / 9f, (point.y * 2f - 1f) * height, 0f);
			return transform.forward + transform.rotation * side;
		}
	}
}
