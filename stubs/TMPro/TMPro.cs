// Stands in for TextMesh Pro: text components and the input field as state holders.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro {
	public class TMP_FontAsset : ScriptableObject { }

	public abstract class TMP_Text : MaskableGraphic {
		public virtual string text { get; set; } = "";
		public float fontSize { get; set; } = 36f;
		public TMP_FontAsset font { get; set; }
		public virtual Material fontMaterial { get; set; }
	}

	public class TextMeshPro : TMP_Text { }

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : Selectable {
		internal bool focused;

		public string text { get; set; } = "";

		public void ActivateInputField() { focused = true; }
	}
}
