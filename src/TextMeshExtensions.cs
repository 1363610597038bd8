using UnityEngine;
using System.Linq;

/// <summary>
/// Fits a text mesh to its box, the collider on the same object, measured as
/// LanguageManager.AdjustFontSize measures it: characterSize shrinks by a tenth while the text is
/// wider than the box (checkWidth, scaleToWidthContainer) or else taller than it.
/// ignoreLatinFonts leaves a text of Latin letters only as it is; scaleDown false leaves the text
/// as it is. castShadows and receiveShadows are taken but not used.
/// </summary>
public static class TextMeshExtensions
{
	public static void AdjustFontSize(this TextMesh textMesh, bool checkWidth, bool ignoreLatinFonts = false, bool castShadows = false, bool receiveShadows = false)
	{
		if (ignoreLatinFonts && textMesh.text.All(c => c < '\u0250'))
			return;
		AdjustFontSize(textMesh, checkWidth, true, castShadows);
	}

	public static void AdjustFontSize(this TextMesh textMesh, bool scaleToWidthContainer, bool scaleDown, bool castShadows)
	{
		if (!scaleDown)
			return;
		Renderer text = textMesh.GetComponent<Renderer>();
		Collider box = textMesh.GetComponent<Collider>();
		while (scaleToWidthContainer ? text.bounds.size.x > box.bounds.size.x : text.bounds.size.y > box.bounds.size.y)
			textMesh.characterSize *= 0.9f;
	}
}
