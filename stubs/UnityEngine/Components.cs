// Stand-in for the game engine (Unity 3/4 API): the plain-state components and assets (renderers,
// materials, textures, camera, audio, particles, render settings) and AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material sharedCopy;
		public bool enabled = true;
		public Material material { get { return sharedCopy ?? (sharedCopy = new Material()); } set { sharedCopy = value; } }
		/// <summary>
		/// Bounds here are a box centred on the position with the world scale as its size; Unity
		/// takes them from the renderer's geometry in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override void Remap(Dictionary<Object, Object> map)
		{
			if (sharedCopy != null)
				sharedCopy = sharedCopy.Copy();
		}
	}

	public class TrailRenderer : Renderer {}

	public class Material : Object
	{
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return scales.TryGetValue(propertyName, out Vector2 s) ? s : new Vector2(1, 1); }

		internal Material Copy()
		{
			Material m = (Material)Clone();
			m.scales = new Dictionary<string, Vector2>(scales);
			return m;
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Shader : Object {}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		/// <summary>
		/// Once Play is called, isPlaying stays true here, unlike Unity, where it turns false when
		/// the clip ends or the source is stopped.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEmission;
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; } = true;
		public static Color ambientLight { get; set; }
	}

	/// <summary>Wraps an object as a Java object: methods and fields by name, object results wrapped again.</summary>
	public class AndroidJavaObject
	{
		readonly object target;
		public AndroidJavaObject(object target) { this.target = target; }

		public T Call<T>(string methodName, params object[] args)
		{
			return Wrap<T>(target.GetType().GetMethod(methodName).Invoke(target, args));
		}

		public T Get<T>(string fieldName)
		{
			return Wrap<T>(target.GetType().GetField(fieldName).GetValue(target));
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
			return (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
