/*
 * Builds a scene around the avatar view. It resets the engine, adds a global manager and a sprite
 * material, turns every entry of CAvatorList.g_avatorList into a prefab registered under its
 * prefabId, and then creates the view last. Run drives the view's four setters, with one short
 * engine run after each batch, and prints where each piece sits. Its probes are an unregistered
 * id, an id of another kind, an empty id, a pending id cleared before a run, and a repeated id.
 */
using System;
using UnityEngine;

/// <summary>Scene `avatar`: the player avatar view loads and places its four pieces by id.</summary>
public class AvatarScene
{
    public CFP_AvatorView view;

    public AvatarScene()
    {
        Engine.Reset();
        new GameObject("GlobalMgr").AddComponent<CGlobalMgr>();
        Engine.AddResource("common/IxriTro_MinimumSprite", new Material(Shader.Find("IxriTro/MinimumSprite")));
        foreach (CAvatorList.AvatorInfo info in CAvatorList.g_avatorList.avators)
        {
            GameObject prefab = Engine.Prefab(info.id);
            prefab.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite(info.id);
            if (info.type == CAvatorList.EAvatorType.AVATOR)
            {
                CAvatorBehavior avator = prefab.AddComponent<CAvatorBehavior>();
                // Only "a001" gets x 0 and every other avatar gets x 10. The title sits at (x,
                // 120, -1) and the background at (x, 40, 5).
                float x = info.id == "a001" ? 0 : 10;
                avator.TitlePos = new Vector3(x, 120, -1);
                avator.BackgroundPos = new Vector3(x, 40, 5);
            }
            if (info.type == CAvatorList.EAvatorType.TITLE) prefab.AddComponent<CAvatorParts>();
            Engine.AddResource(info.prefabId, prefab);
        }
        view = new GameObject("AvatorView").AddComponent<CFP_AvatorView>();
    }

    /// <summary>
    /// Returns "none" for a null piece; otherwise it returns the object's name and local position.
    /// </summary>
    static string Place(GameObject piece) { return piece == null ? "none" : piece.name + " at " + piece.transform.localPosition; }

    public string Pieces()
    {
        // Avatar is a component, so it is null-checked before .gameObject is read; Place only
        // guards a null GameObject.
        return string.Format("avatar {0}, title {1}, background {2}, front {3}",
            view.Avator == null ? "none" : Place(view.Avator.gameObject), Place(view.Title), Place(view.Background), Place(view.Front));
    }

    public void Run()
    {
        view.SetAvator("a002");
        view.SetTitle("t001");
        view.SetBackground("b001");
        view.SetFront("f001");
        Engine.Run(0.1f);
        Console.WriteLine("Set a002, t001, b001, f001: " + Pieces());
        // view.Title is dereferenced without a check, so this line needs the title t001 to be in
        // place after the run.
        CAvatorParts parts = view.Title.GetComponent<CAvatorParts>();
        Console.WriteLine("  the title was told: avatar {0}, title {1}, front {2}, background {3}", parts.avatorId, parts.titleId, parts.frontId, parts.backgroundId);
        view.SetAvator("zz99");
        Engine.Run(0.1f);
        Console.WriteLine("Unknown avatar zz99: " + Pieces());
        view.SetTitle("b002");
        Engine.Run(0.1f);
        Console.WriteLine("Title b002 (a background id): " + Pieces());
        view.SetFront("");
        Engine.Run(0.1f);
        Console.WriteLine("Empty front id: " + Pieces());
        // f002 is set and cleared with no engine run in between, so only the empty id is pending
        // when the run happens.
        view.SetFront("f002");
        view.SetFront("");
        Engine.Run(0.1f);
        Console.WriteLine("Front f002, cleared before it loaded: " + Pieces());
        // Keeps the current background so that it can be compared by reference after the same id
        // is set again.
        GameObject background = view.Background;
        view.SetBackground("b001");
        Engine.Run(0.1f);
        Console.WriteLine("Background b001 again: same object {0}", view.Background == background);
    }
}
