// Stands in for 2D Toolkit (tk2d): tk2dTextMesh. Nothing is drawn; the mesh keeps its text, colour and scale.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Vector3 _scale = new Vector3(1f, 1f, 1f);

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

	// Each character is a unit square (times the scale); lines stack downwards.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		int lines = 1, longest = 0, current = 0;
		foreach (char c in str ?? "")
		{
			if (c == '\n')
			{
				lines++;
				current = 0;
				continue;
			}
			current++;
			if (current > longest) longest = current;
		}
		float width = longest * System.Math.Abs(_scale.x);
		float height = lines * System.Math.Abs(_scale.y);
		return new Bounds(new Vector3(width * 0.5f, -height * 0.5f, 0f), new Vector3(width, height, 0f));
	}
}
