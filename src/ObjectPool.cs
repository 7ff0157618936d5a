using System.Collections.Generic;
using UnityEngine;

// Copies of registered prefabs, made ahead and handed out by key; a copy goes back inactive under
// the pool's parent.
public class ObjectPool
{
    private static ObjectPool instance;

    private Transform parent;
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, bool> expandable = new Dictionary<string, bool>();
    private Dictionary<string, List<GameObject>> free = new Dictionary<string, List<GameObject>>();

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }

    public void Init(Transform parent)
    {
        this.parent = parent;
        prefabs.Clear();
        expandable.Clear();
        free.Clear();
    }

    // A key that may not expand hands out its count of copies and then null.
    public void RegisterObject(string prefabPath, string name, int count, bool expandable = true)
    {
        prefabs[name] = Resources.Load<GameObject>(prefabPath);
        this.expandable[name] = expandable;
        free[name] = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            free[name].Add(Create(name));
        }
    }

    public GameObject GetObject(string name)
    {
        List<GameObject> list = free[name];
        if (list.Count == 0)
        {
            return expandable[name] ? Create(name) : null;
        }
        GameObject obj = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        return obj;
    }

    // Callers hand back what they were given, which may be nothing.
    public void ReturnObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(parent, false);
        free[obj.name].Add(obj);
    }

    // Copies are named after their key, which is how ReturnObject finds their list.
    private GameObject Create(string name)
    {
        GameObject obj = Object.Instantiate(prefabs[name]);
        obj.name = name;
        obj.SetActive(false);
        obj.transform.SetParent(parent, false);
        return obj;
    }
}
