// Stands in for 2D Toolkit (tk2d): sprites (tk2dBaseSprite, tk2dSprite) and the sprite collection type. Nothing is drawn; a sprite keeps its colour and scale.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Vector3 _scale = new Vector3(1f, 1f, 1f);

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

	// Local bounds of the sprite's mesh: a unit quad scaled by the sprite's scale.
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(System.Math.Abs(_scale.x), System.Math.Abs(_scale.y), 0f));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollection : MonoBehaviour
{
}
