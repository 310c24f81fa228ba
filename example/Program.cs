using UnityEngine;
public static class Program
{
    public static void Main()
    {
        Host.Reset();
        GameObject p1 = null, p2 = null, plat = null;
        Host.Scene(() =>
        {
            p1 = new GameObject("p1"); p1.transform.position = new Vector3(3, 0, 0);
            p2 = new GameObject("p2"); p2.transform.position = new Vector3(0, 0, 0);
            plat = new GameObject("plat");
            var rb = plat.AddComponent<Rigidbody2D>(); rb.bodyType = RigidbodyType2D.Kinematic;
            plat.AddComponent<BoxCollider2D>();
            var mp = plat.AddComponent<MovingPlatform>();
            mp.point1 = p1.transform; mp.point2 = p2.transform;
            typeof(MovingPlatform).GetField("_speed", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).SetValue(mp, 2f);
            typeof(MovingPlatform).GetField("_waitingTime", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).SetValue(mp, 0.5f);
            var gm = new GameObject("GM"); gm.AddComponent<GameMaster>();
        });
        for (int i = 0; i < 20; i++) { Host.Run(0.25f); System.Console.WriteLine($"{Time.time:F2} {plat.transform.position}"); }
        var box = new GameObject("box"); box.AddComponent<Rigidbody2D>(); box.AddComponent<BoxCollider2D>(); box.transform.position = new Vector3(1.5f, 3, 0);
        var ground = new GameObject("ground"); ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1); ground.transform.position = new Vector3(0, -2, 0);
        Host.Run(2f); System.Console.WriteLine("box " + box.transform.position + " v " + box.GetComponent<Rigidbody2D>().velocity);
    }
}
