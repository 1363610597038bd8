/*
 * Each method returns the object's own component of the named type through GetComponent, or null
 * when there is none, so a Transform form reaches the same component as the GameObject form.
 */
using UnityEngine;

/// <summary>
/// Short forms of GetComponent for the components the screens use most.
/// </summary>
public static class Extensions
{
	public static Animator Animator(this GameObject go)
	{
		return go.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this GameObject go)
	{
		return go.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this GameObject go)
	{
		return go.GetComponent<SpriteRenderer>();
	}

	public static Animator Animator(this Transform t)
	{
		return t.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this Transform t)
	{
		return t.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this Transform t)
	{
		return t.GetComponent<SpriteRenderer>();
	}
}
