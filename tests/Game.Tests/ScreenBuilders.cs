using UnityEngine;
using UnityEngine.EventSystems;

public static class Screens
{
    public static GameObject BadObject(float x, float y)
    {
        var go = new GameObject("badObject");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Rigidbody2D>(); go.AddComponent<BoxCollider2D>(); go.AddComponent<badObject>();
        return go;
    }

    /// <summary>The menu canvas: every MenuScript panel (off) and first button, and the EventSystem.</summary>
    public static MenuScript Menu()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<AudioSource>();
        var menu = canvas.AddComponent<MenuScript>();
        foreach (var f in typeof(MenuScript).GetFields())
            if (f.FieldType == typeof(GameObject))
            {
                var go = new GameObject(f.Name);
                go.transform.SetParent(canvas.transform);
                go.SetActive(f.Name.EndsWith("Selection") || f.Name == "textSpeedSlection");
                f.SetValue(menu, go);
            }
        return menu;
    }
}
