// Stand-in for the Unity engine's Transform: local pose, parent chain, world pose composed from the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// World position, rotation and scale are composed along the parent chain on each read, and
	/// setting the parent keeps the world pose and reports any change of activity.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		internal Transform Root() { return parentTransform ? parentTransform.Root() : this; }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				bool wasActive = gameObject.activeInHierarchy;
				parentTransform = value;
				if (value) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value ? value.lossyScale : new Vector3(1, 1, 1);
				localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
				if (wasActive != gameObject.activeInHierarchy) gameObject.ActivationChanged(!wasActive);
			}
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		internal Vector3 lossyScale {
			get {
				if (!parentTransform) return localScale;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 q = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parentTransform ? parentTransform.TransformPoint(q) : q;
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = parentTransform ? parentTransform.InverseTransformPoint(p) : p;
			q = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
		}

		/// <summary>
		/// Scale affects the result here, while Unity's InverseTransformDirection ignores scale.
		/// </summary>
		internal Vector3 InverseTransformDirection(Vector3 d) { return InverseTransformPoint(position + d) - InverseTransformPoint(position); }

		public Vector3 position {
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public IEnumerator GetEnumerator() {
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}
}
