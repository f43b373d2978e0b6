// Stand-in for Unity's Transform and RectTransform: a parent/child hierarchy with local position,
// rotation and scale, the parent's applied to get world values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return localRot; } set { localRot = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		public Transform root { get { Transform r = this; while (r.parentTransform != null) r = r.parentTransform; return r; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children[index]; }

		/// <summary>
		/// Only direct children are searched, by exact name; Unity's Transform.Find also takes
		/// slash-separated paths that reach deeper descendants.
		/// </summary>
		public Transform FindChild (string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform newParent)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			position = pos;
			rotation = rot;
			Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
			localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
		}

		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 local = localPosition + localRot * Vector3.Scale (localScale, p);
			return parentTransform != null ? parentTransform.TransformPoint (local) : local;
		}

		public Vector3 InverseTransformPoint (Vector3 world)
		{
			Vector3 local = parentTransform != null ? parentTransform.InverseTransformPoint (world) : world;
			Vector3 p = Quaternion.Inverse (localRot) * (local - localPosition);
			return new Vector3 (Div (p.x, localScale.x), Div (p.y, localScale.y), Div (p.z, localScale.z));
		}

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint (localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint (value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform != null ? parentTransform.rotation * localRot : localRot; }
			set { localRotation = parentTransform != null ? Quaternion.Inverse (parentTransform.rotation) * value : value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform != null ? Vector3.Scale (parentTransform.lossyScale, localScale) : localScale; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (Vector3 eulerAngles) { localRotation = localRot * Quaternion.Euler (eulerAngles); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	/// <summary>
	/// Adds nothing to Transform in this stub, unlike Unity's RectTransform, which carries anchors,
	/// pivot and size for UI layout.
	/// </summary>
	public sealed class RectTransform : Transform { }
}
