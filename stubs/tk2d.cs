// Plain stand-in for 2D Toolkit's sprites and text: blank art. Any sprite name asked for is a blank
// sprite of that name, and the name of the sprite shown can be read.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	private readonly List<string> names = new List<string>();
	public string spriteName;

	public int GetSpriteIdByName(string name)
	{
		if (!names.Contains(name))
			names.Add(name);
		return names.IndexOf(name);
	}

	public void SetSprite(int spriteId) => spriteName = names[spriteId];
}

public class tk2dSlicedSprite : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Vector3 scale = new Vector3(1f, 1f, 1f);
}
