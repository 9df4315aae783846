// Stand-in for the Unity engine's cameras, lights, renderers, materials, audio and animation: each keeps
// what is set (clip, pitch, last trigger...) and draws or sounds nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>A primeira Camera habilitada num objeto ativo.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Motor.Encontrar<Camera> ())
					if (c.enabled && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}
	}

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public LightShadows shadows = LightShadows.Hard;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material () { }
		public Material (Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool proprio;

		/// <summary>Na primeira leitura o renderer ganha sua propria copia do material dividido.</summary>
		public Material material {
			get {
				if (!proprio && sharedMaterial != null) {
					sharedMaterial = new Material (sharedMaterial);
					proprio = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				proprio = false;
			}
		}

		internal override void AoCopiar () { proprio = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1) { }
	}

	public class Animation : Behaviour
	{
		public string ultimaAnimacao;
		public bool Play (string animation)
		{
			ultimaAnimacao = animation;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public string ultimoGatilho;
		public void SetTrigger (string name) { ultimoGatilho = name; }
	}
}
