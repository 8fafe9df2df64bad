// Stand-in for TextMesh Pro (TMPro): a UI text that keeps its text and colour.
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text = "";
	}

	public class TextMeshProUGUI : TMP_Text { }
}
