// Stand-in for 2D Toolkit's tk2dTextMesh: it keeps its text, colour and scale; nothing is drawn.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	/// <summary>Kept as the inspector sets it; there is no mesh here, so it does not cut the text.</summary>
	public int maxChars;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	/// <summary>Rebuilds the mesh in tk2d; here the text is kept as assigned, so there is nothing to rebuild.</summary>
	public void Commit()
	{
	}
}
