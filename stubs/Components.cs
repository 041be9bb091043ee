// Stand-in for the Unity engine's built-in components and assets: physics (box colliders and the
// character controller), camera, renderer and material, animator, particles, audio and UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box: centre and size about the object's position.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position + center - (other.transform.position + other.center);
			Vector3 s = (size + other.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	/// <summary>Moves its transform; grounded when a move ends at or below the ground plane y = 0.</summary>
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	public class Camera : Component
	{
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Active())
					if (go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name + " (Instance)"; m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors); }
		public void SetVector(string propertyName, Vector4 vector) { m_Vectors[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { Vector4 v; m_Vectors.TryGetValue(propertyName, out v); return v; }
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		bool m_Own;
		public bool isVisible { get { return gameObject.activeInHierarchy; } }
		public Material sharedMaterial { get { return sharedMaterials[0]; } }
		/// <summary>The object's own copies, made on first use.</summary>
		public Material[] materials
		{
			get
			{
				if (!m_Own) { m_Own = true; sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m)); }
				return sharedMaterials;
			}
		}
	}

	public class Animator : Component
	{
		/// <summary>The state last played, empty when stopped.</summary>
		public string state { get; private set; }
		public void Play(string stateName) { state = stateName; }
		public void Stop() { state = ""; }
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public void Play(bool withChildren = true) { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A blank clip of that many samples.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Playing a clip writes its name to the log.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		float m_Volume = 1, m_End;
		bool m_Playing;
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0, 1); } }
		public bool isPlaying { get { return m_Playing && (loop || Time.time < m_End); } }
		public void Play() { m_Playing = true; m_End = Time.time + clip.length; Debug.Log("Sound: " + clip.name); }
		public void Stop() { if (m_Playing) Debug.Log("Sound stopped: " + clip.name); m_Playing = false; }
		public void PlayOneShot(AudioClip c) { Debug.Log("Sound: " + c.name); }
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}
}
