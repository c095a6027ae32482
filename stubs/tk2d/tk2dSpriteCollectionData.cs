// Stand-in for tk2dSpriteCollectionData and tk2dSpriteDefinition (2D Toolkit): a sprite collection's definitions by name.
// A collection that holds no definitions of its own (a placeholder from a blank prefab) answers a blank definition for any name.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
    public enum ColliderType { Unset, None, Box, Mesh }

    public string name;
    public ColliderType colliderType;
    public Vector3[] boundsData;
    public Vector3[] colliderVertices;
    [SerializeField] internal bool placeholder;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
    public Material[] materialInsts = new Material[0];

    public int GetSpriteIdByName(string name)
    {
        int id = Find(name);
        if (id >= 0) return id;
        if (!IsPlaceholder) return 0;
        // This stub appends a blank definition under an unknown name when the collection is a
        // placeholder and returns its index. 2D Toolkit instead answers 0 and leaves the
        // collection unchanged.
        List<tk2dSpriteDefinition> defs = new List<tk2dSpriteDefinition>(spriteDefinitions);
        defs.Add(new tk2dSpriteDefinition { name = name, placeholder = true, boundsData = new Vector3[2], colliderVertices = new Vector3[0] });
        spriteDefinitions = defs.ToArray();
        return defs.Count - 1;
    }

    public tk2dSpriteDefinition GetSpriteDefinition(string name)
    {
        int id = Find(name);
        if (id >= 0) return spriteDefinitions[id];
        return IsPlaceholder ? spriteDefinitions[GetSpriteIdByName(name)] : null;
    }

    int Find(string name)
    {
        if (spriteDefinitions == null) spriteDefinitions = new tk2dSpriteDefinition[0];
        for (int i = 0; i < spriteDefinitions.Length; i++)
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
        return -1;
    }

    bool IsPlaceholder
    {
        get
        {
            foreach (tk2dSpriteDefinition def in spriteDefinitions)
                if (def != null && !def.placeholder) return false;
            return true;
        }
    }
}
