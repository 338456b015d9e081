// Stand-in for the engine's Transform and RectTransform (UnityEngine): parent/child position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Multiplies scales axis by axis and ignores rotation, whereas Unity's lossyScale takes
		/// parent rotation into account, so under a rotated, unevenly scaled parent the two differ.
		/// </summary>
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform == null ? value : Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		static float Divide(float a, float b) => b == 0 ? a : a / b;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));

		/// <summary>Keeps the world position, rotation and scale, and puts this last among the new siblings.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			AttachTo(newParent);
			position = worldPosition;
			rotation = worldRotation;
			localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
		}

		internal void AttachTo(Transform newParent)
		{
			Siblings.Remove(this);
			parentTransform = newParent;
			Siblings.Add(this);
		}

		internal List<Transform> Siblings => parentTransform == null ? Host.roots : parentTransform.children;

		public void SetAsLastSibling()
		{
			Siblings.Remove(this);
			Siblings.Add(this);
		}
	}

	/// <summary>Canvas space: anchoredPosition is the (x, y) of localPosition; anchors, pivot and size are kept.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}
}
