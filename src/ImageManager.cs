using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches pictures by id (the Facebook user id), made into sprites once when added.
/// </summary>
public class ImageManager : Singleton<ImageManager>
{
	Dictionary<string, Sprite> _images = new Dictionary<string, Sprite>();

	public void AddImage(string id, Texture2D texture)
	{
		_images[id] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	public bool IsExist(string id)
	{
		return _images.ContainsKey(id);
	}

	public Sprite GetImage(string id)
	{
		Sprite sprite;
		_images.TryGetValue(id, out sprite);
		return sprite;
	}
}
