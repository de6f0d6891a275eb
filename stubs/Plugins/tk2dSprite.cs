// Stand-in for 2D Toolkit's sprites: tk2dBaseSprite, tk2dSprite, tk2dClippedSprite and
// tk2dSpriteCollectionData. They keep their state (sprite id and name, colour, clip rectangle);
// nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite collection's name and id table. A name it does not know yet gets the next free
/// id, so the game's SetSprite calls work for any name, and the name stays known for display.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	/// <summary>The id of that name; an unknown name is added with a new id.</summary>
	public int GetSpriteIdByName(string spriteName)
	{
		int id = spriteNames.IndexOf(spriteName);
		if (id >= 0) return id;
		spriteNames.Add(spriteName);
		return spriteNames.Count - 1;
	}

}

/// <summary>What every tk2d sprite has: its collection, sprite id and colour.</summary>
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;

	/// <summary>The sprite's collection. A sprite built without one gets its own (an asset object
	/// outside the scene).</summary>
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null)
			{
				var go = Engine.MakeAsset(new GameObject(gameObject.name + " Collection"));
				collection = go.AddComponent<tk2dSpriteCollectionData>();
			}
			return collection;
		}
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	/// <summary>Shows the sprite of that name (a name new to the collection gets a new id).</summary>
	public void SetSprite(string spriteName)
	{
		spriteId = Collection.GetSpriteIdByName(spriteName);
	}

}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite that shows only the part inside ClipRect (in 0..1 units of the sprite).</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect clipRect = new Rect(0, 0, 1, 1);

	public Rect ClipRect
	{
		get { return clipRect; }
		set { clipRect = value; }
	}
}
