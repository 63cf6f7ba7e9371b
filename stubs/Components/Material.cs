// Stand-in for Unity's Material and Shader: a material keeps its shader, render queue and the named properties set on it; Shader.Find gives a blank shader of that name.
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object {
		public Shader shader;
		public int renderQueue = 2000;
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		T Get<T>(string n, T otherwise) => values.TryGetValue(n, out object v) ? (T)v : otherwise;
		public Texture mainTexture { get => GetTexture("_MainTex"); set => values["_MainTex"] = value; }
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => Get(name, 0f);
		public Texture GetTexture(string name) => Get<Texture>(name, null);
	}
}
