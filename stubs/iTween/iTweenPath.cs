// Stand-in for iTweenPath (iTween Visual Path Editor): a named list of path nodes; an enabled path can be fetched by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    void OnEnable()
    {
        paths[pathName.ToLower()] = this;
    }

    void OnDisable()
    {
        iTweenPath held;
        if (paths.TryGetValue(pathName.ToLower(), out held) && held == this) paths.Remove(pathName.ToLower());
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        if (paths.TryGetValue(requestedName.ToLower(), out path) && path != null) return path.nodes.ToArray();
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
