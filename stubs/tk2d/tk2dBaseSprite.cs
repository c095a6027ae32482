// Stand-in for tk2dBaseSprite and tk2dSprite (2D Toolkit): a sprite's collection, sprite id, colour and sorting order; no mesh is built.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour, tk2dRuntime.ISpriteCollectionForceBuild
{
    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] int renderLayer;

    public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; } }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public int SortingOrder { get { return renderLayer; } set { renderLayer = value; } }

    public void SetSprite(int newSpriteId) { _spriteId = newSpriteId; }

    public void SetSprite(string spriteName)
    {
        if (collection != null) _spriteId = collection.GetSpriteIdByName(spriteName);
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        if (newCollection != null) collection = newCollection;
        _spriteId = newSpriteId;
    }

    public bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection) { return collection == spriteCollection; }

    // No mesh is drawn here, so there is nothing to rebuild.
    public void ForceBuild() { }
}

public class tk2dSprite : tk2dBaseSprite
{
}
