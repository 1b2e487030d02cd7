// Small replacement for 2D Toolkit's sprite and sprite animator: nothing is drawn; they keep the
// colour, flip, sprite name and clip that the scripts set.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	public bool FlipX;
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string DefaultClip, CurrentClip;
	public bool Playing;
	public void Play() => Play(DefaultClip);
	public void Play(string name) { CurrentClip = name; Playing = true; }
}
