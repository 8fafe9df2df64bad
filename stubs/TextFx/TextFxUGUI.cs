// Stand-in for TextFx (TextFx): an animated UI text that keeps its text and colour. It is seen
// once its mesh is built or its animation plays in, and not after the animation plays out.
using UnityEngine.UI;

namespace TextFx
{
	public enum ContinueType { None, Instant, EndOfLoop }

	public class TextFxAnimationManager
	{
		public bool Visible { get; internal set; }
		public void PlayAnimation(int delay, int startState) { Visible = true; }
		public void ContinuePastLoop(ContinueType type, float lerpSpeed, bool trimOutro, bool useTimeScale, int animationIndex) { Visible = false; }
	}

	public class TextFxUGUI : Text
	{
		public TextFxAnimationManager AnimationManager = new TextFxAnimationManager();
		public void UpdateTextFxMesh() { AnimationManager.Visible = true; }
	}
}
