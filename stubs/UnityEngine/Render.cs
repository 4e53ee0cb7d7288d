// Stand-in for the engine's rendering types (Renderer, MeshRenderer, LineRenderer, Material,
// ParticleSystem, Light, Camera, Animator, Canvas, CanvasGroup, Sprite, Texture, RectTransform,
// RectTransformUtility). Nothing is drawn: they only hold the values the game sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		HashSet<string> m_Keywords = new HashSet<string>();
		// The renderer this copy was made for by Renderer.material(s); null for a shared material.
		internal Renderer m_Owner;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Keywords = new HashSet<string>(source.m_Keywords);
		}

		public Color color
		{
			get { return m_Colors.ContainsKey("_Color") ? m_Colors["_Color"] : Color.white; }
			set { m_Colors["_Color"] = value; }
		}

		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color value;
			m_Colors.TryGetValue(propertyName, out value);
			return value;
		}

		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
		public Texture GetTexture(string propertyName)
		{
			Texture value;
			m_Textures.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;
		// Replaced as a whole, never changed in place, so a copied renderer never shares changes.
		Material[] m_Materials = new Material[0];

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// As the engine does: reading material(s) gives this renderer its own copy, named "<name> (Instance)".
		public Material material
		{
			get { return materials[0]; }
			set { m_Materials = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[] { new Material() { name = "Default-Material" } };
				Material[] own = (Material[])m_Materials.Clone();
				bool changed = false;
				for (int i = 0; i < own.Length; i++)
				{
					if (own[i] != null && own[i].m_Owner == this)
						continue;
					Material source = own[i] != null ? own[i] : new Material() { name = "Default-Material" };
					own[i] = new Material(source) { name = source.name + " (Instance)" };
					own[i].m_Owner = this;
					changed = true;
				}
				if (changed)
					m_Materials = own;
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public int positionCount
		{
			get { return m_Positions.Length; }
			set
			{
				Vector3[] positions = new Vector3[value];
				System.Array.Copy(m_Positions, positions, System.Math.Min(value, m_Positions.Length));
				m_Positions = positions;
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
				return;
			Vector3[] positions = (Vector3[])m_Positions.Clone();
			positions[index] = position;
			m_Positions = positions;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play and Stop only set isPlaying on this one system, whereas Unity's Play and Stop also
		/// act on child particle systems by default.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		int m_ShortNameHash;

		internal AnimatorStateInfo(int shortNameHash)
		{
			m_ShortNameHash = shortNameHash;
		}

		public int shortNameHash { get { return m_ShortNameHash; } }
	}

	public class Animator : Behaviour
	{
		int m_StateHash;

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			// Only the hash is kept. The layer and normalizedTime are ignored, and
			// GetCurrentAnimatorStateInfo reports the new state at once, whereas Unity switches
			// state at the Animator's next update.
			m_StateHash = stateNameHash;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(m_StateHash);
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public bool interactable = true;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public static class RectTransformUtility
	{
		// Plain 2D: the rect is centred on its position and the camera is ignored.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 position = rect.position;
			localPoint = new Vector2(screenPoint.x - position.x, screenPoint.y - position.y);
			return true;
		}
	}
}
