// Stands in for the engine's assets: Resources loading from the Resources folder, text assets, sprites, textures, materials, audio clips, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type) {
			string key = type.FullName + ":" + path;
			if (cache.TryGetValue(key, out Object hit) && hit != null) return hit;
			Object loaded = Create(path, type);
			if (loaded != null) cache[key] = loaded;
			return loaded;
		}

		static string FindText(string path) {
			foreach (string ext in textExtensions) {
				string file = Path.Combine(Engine.ResourcesPath, path + ext);
				if (File.Exists(file)) return File.ReadAllText(file);
			}
			return null;
		}

		/// <summary>
		/// Only a missing TextAsset gives null; every other type gets a blank or described instance
		/// even when no file exists, where the engine returns null for a path that holds no asset.
		/// </summary>
		static Object Create(string path, Type type) {
			string name = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(TextAsset))) {
				string text = FindText(path);
				if (text != null) return new TextAsset(text) { name = name };
				if (type == typeof(TextAsset)) return null;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type)) {
				ScriptableObject so = ScriptableObject.CreateInstance(type);
				so.name = name;
				string json = FindText(path);
				if (json != null) JsonConvert.PopulateObject(json, so, new JsonSerializerSettings { ContractResolver = new SerializedFieldsResolver(), Converters = { new AssetReference() } });
				Placeholders.Fill(so, null);
				// The engine sends OnEnable to a ScriptableObject once it is loaded.
				so.GetType().GetMethod("OnEnable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(so, null);
				return so;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
				var prefab = new GameObject(name, true) { placeholder = true };
				string data = FindText(path);
				if (data != null) Describe(prefab, Newtonsoft.Json.Linq.JObject.Parse(data));
				if (!typeof(Component).IsAssignableFrom(type)) return prefab;
				foreach (Component c in prefab.components) if (type.IsInstanceOfType(c)) return c;
				return Placeholders.Blank(prefab, type);
			}
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		internal static void Clear() { cache.Clear(); }

		// A component's own members and its serialized fields.
		class PrefabResolver : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
				var members = base.GetSerializableMembers(objectType);
				foreach (FieldInfo f in Placeholders.SerializedFields(objectType)) if (!members.Exists(m => m.Name == f.Name)) members.Add(f);
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Writable = true;
				return p;
			}
		}

		// An asset's reference to another asset, written as that asset's Resources path.
		class AssetReference : JsonConverter {
			public override bool CanConvert(Type objectType) { return Placeholders.IsEngineObject(objectType); }
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) { return Load((string)reader.Value, objectType); }
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
		}

		// What a prefab holds that the code relies on, from <path>.json: {"layer": "Unit", "components": {"CircleCollider2D": {"radius": 0.4}}}.
		static void Describe(GameObject prefab, Newtonsoft.Json.Linq.JObject data) {
			if (data["layer"] != null) prefab.layer = LayerMask.NameToLayer((string)data["layer"]);
			if (data["components"] == null) return;
			foreach (Newtonsoft.Json.Linq.JProperty p in data["components"].Children<Newtonsoft.Json.Linq.JProperty>()) {
				Type type = null;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) type = type ?? a.GetType(p.Name);
				JsonConvert.PopulateObject(p.Value.ToString(), prefab.AddComponent(type), new JsonSerializerSettings { ContractResolver = new PrefabResolver() });
			}
		}

		// The fields the engine serializes: public ones and [SerializeField] ones, engine references left to the placeholders.
		class SerializedFieldsResolver : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
				return new List<MemberInfo>(Placeholders.SerializedFields(objectType));
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				return p;
			}
		}
	}

	public class TextAsset : Object {
		readonly string _text;

		public TextAsset(string text) { _text = text; }

		public string text { get { return _text; } }
	}

	public class AudioClip : Object { }

	public class Sprite : Object {
		/// <summary>
		/// Only the texture's name is kept: the rect and pivot are ignored and the sprite holds no
		/// image, where the engine builds the sprite from that region of the texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture != null ? texture.name : "" }; }
	}

	public class Material : Object {
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
	}

	public class Texture : Object {
		internal int _width;
		internal int _height;

		public int width { get { return _width; } }
		public int height { get { return _height; } }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { _width = width; _height = height; }

		// Nothing is drawn in the stand-in: the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }

		public static RenderTexture active { get; set; }

		/// <summary>
		/// This always reports success and allocates nothing, where the engine makes the texture on
		/// the graphics device.
		/// </summary>
		public bool Create() { return true; }
	}
}
