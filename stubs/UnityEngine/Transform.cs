// Stand-in for the engine's Transform: local values with world values following the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value); }
		}
		public void SetParent(Transform value)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (!IsNull(m_parent)) m_parent.m_children.Remove(this);
			m_parent = IsNull(value) ? null : value;
			if (m_parent != null) m_parent.m_children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
			localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
		}

		/// <summary>
		/// Multiplies the scales along the parent chain component by component and ignores
		/// rotation; Unity derives lossyScale from the world matrix, so under a rotated, unevenly
		/// scaled parent the two differ.
		/// </summary>
		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.World) rotation = Quaternion.Euler(eulers) * rotation;
			else localRotation = localRotation * Quaternion.Euler(eulers);
		}
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void LookAt(Transform target) { LookAt(target.position); }
	}
}
