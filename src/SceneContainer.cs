using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared assets of the Theme scene: a car material for each CarClass.CarLevel and a theme texture
/// for each character.
/// </summary>
public class SceneContainer : MonoBehaviour {

	public List<Material> CarMaterialList;
	public List<Texture> ThemeTextureList;
}
