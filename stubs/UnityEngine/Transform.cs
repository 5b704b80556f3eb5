// Stand-in for UnityEngine.Transform, in 2D: a position with depth, a turn about z and a scale,
// each local to the parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		float localAngle;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		float angle { get { return parentTransform == null ? localAngle : parentTransform.angle + localAngle; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null) return localScale;
				Vector3 s = parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, Normalize(angle)); }
			set { localAngle = value.z - (parentTransform == null ? 0 : parentTransform.angle); }
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(0, 0, Normalize(localAngle)); }
			set { localAngle = value.z; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(0, 0, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 right
		{
			get { double r = angle * Math.PI / 180; return new Vector3((float)Math.Cos(r), (float)Math.Sin(r), 0); }
			set { eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI)); }
		}

		public Vector3 up
		{
			get { double r = angle * Math.PI / 180; return new Vector3(-(float)Math.Sin(r), (float)Math.Cos(r), 0); }
		}

		/// <summary>Setting it keeps the world position and turn.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				float a = angle;
				Attach(value);
				position = p;
				eulerAngles = new Vector3(0, 0, a);
				Engine.Refresh(gameObject);
			}
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a path of names split by '/'.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			double r = angle * Math.PI / 180;
			float x = p.x * s.x, y = p.y * s.y;
			return position + new Vector3((float)(x * Math.Cos(r) - y * Math.Sin(r)), (float)(x * Math.Sin(r) + y * Math.Cos(r)), p.z * s.z);
		}

		Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 s = lossyScale, d = w - position;
			double r = -angle * Math.PI / 180;
			float x = (float)(d.x * Math.Cos(r) - d.y * Math.Sin(r)), y = (float)(d.x * Math.Sin(r) + d.y * Math.Cos(r));
			return new Vector3(Divide(x, s.x), Divide(y, s.y), Divide(d.z, s.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
		static float Normalize(float a) { a %= 360; return a < 0 ? a + 360 : a; }
	}
}
