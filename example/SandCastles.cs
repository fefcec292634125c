/*
 * Creates the sand castle scene, which has no Game object. A SandCastlesManager holds a list of
 * phases, and the spade, bucket and cup controllers get their fields filled by name through Set.
 * Spot makes a tagged box whose child 0 is the hidden built piece and child 1 its outline. The
 * towers and palisades lists hold only those child-0 objects. Phase i carries current = i and a
 * listener that runs steps[i]. The reset listener hides the openings, the cup and the decorations,
 * which steps 2 to 4 show again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject Box(string name, float x, float y, string tag, GameObject parent = null, float size = 1.5f)
    {
        var go = Img(name, x, y, parent);
        go.tag = tag;
        // The collider is size by size by 1, with 1.5 by default; the sand passes 2.
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        return go;
    }

    /// <summary>A spot with the children the scripts index: 0 what gets built (hidden), 1 its outline.</summary>
    static GameObject Spot(string name, float x, float y, string tag, GameObject parent = null)
    {
        var go = Box(name, x, y, tag, parent);
        Img(name + "Built", x, y, go, false);
        Img(name + "Outline", x, y, go);
        return go;
    }

    static void SandCastles()
    {
        GameGui();
        var manager = Obj("Manager").AddComponent<SandCastlesManager>();
        var phases = new SandCastlesManager.PhaseHandler { onReset = new UnityEvent() };
        manager.phaseHandler = phases;
        Box("Sand", 3, 3, "Sand", size: 2f);

        var spade = Img("Spade", 1, 6).AddComponent<SpadeController>();
        spade.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        Img("SpadeSand", 1, 6, spade.gameObject, false);
        var bucket = Box("Bucket", 8, 3, "Bucket").AddComponent<BucketPlacementController>();
        bucket.enabled = false;
        var empty = Img("BucketEmpty", 8, 3, bucket.gameObject);
        // BucketBody and the hidden BucketSand sit under BucketEmpty. The also hidden BucketFull
        // is a direct child of the bucket.
        Img("BucketBody", 8, 3, empty);
        Img("BucketSand", 8, 3, empty, false);
        Img("BucketFull", 8, 3, bucket.gameObject, false);
        var towers = new List<GameObject>();
        foreach (var x in new[] { 12f, 16f })
        {
            // Towers at x 12 and 16 are named Tower0 and Tower1 from the list's running count.
            // Only each spot's hidden built child goes into the list.
            towers.Add(Spot("Tower" + towers.Count, x, 8, "Tower").transform.GetChild(0).gameObject);
        }
        Set(bucket, "_towers", towers);
        Set(bucket, "_pointer", Img("BucketHint", 8, 4));
        // This one hint object is given to the bucket as _pointerC and later to the cup as
        // _pointer.
        var cupHint = Img("CupHint", 3, 5, active: false);
        Set(bucket, "_pointerC", cupHint);
        Set(spade, "_bucketController", bucket);

        var walls = new[] { Box("Left", 11, 4, "Wall"), Box("Right", 17, 4, "Wall") };
        foreach (var wall in walls)
        {
            for (int i = 0; i < 5; i++)
            {
                // Each wall gets five layers stepping up by 0.2 from y 4 to y 4.8. Only the fifth
                // (i == 4) starts active.
                Img(wall.name + "Wall" + i, wall.transform.position.x, 4 + 0.2f * i, wall, i == 4);
            }
        }
        // The right wall starts hidden and is handed to the spade as _rightGo.
        walls[1].SetActive(false);
        Set(spade, "_rightGo", walls[1]);
        Set(spade, "_hand", Img("SpadeHand", 2, 4));
        Set(spade, "_pointer", Img("DoorHint", 13, 2, active: false));
        Set(spade, "_pointerR", Img("RightHint", 17, 5, active: false));

        var openings = Obj("Openings");
        var doorsWindows = new List<GameObject>();
        foreach (var (name, x) in new[] { ("Door", 13f), ("Window", 16f) })
        {
            var spot = Box(name, x, 1, name, openings);
            var pane = Img(name + "Pane", x, 1, spot, false);
            // Each pane starts inactive and fully transparent. The list collects the panes, not
            // their spots.
            pane.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Img(name + "Outline", x, 1, spot);
            doorsWindows.Add(pane);
        }
        Set(spade, "_doorsWindows", doorsWindows);

        var cup = Img("Cup", 3, 6).AddComponent<CupController>();
        cup.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        Img("CupEmpty", 3, 6, cup.gameObject);
        Img("CupFull", 3, 6, cup.gameObject, false);
        var palisades = new List<GameObject>();
        var hints = new List<GameObject>();
        foreach (var x in new[] { 5f, 7f, 9f })
        {
            palisades.Add(Spot("Palisade" + palisades.Count, x, 10, "Palisade").transform.GetChild(0).gameObject);
            hints.Add(Img("PalisadeHint" + hints.Count, x, 11, active: false));
        }
        Set(cup, "_palisades", palisades);
        Set(cup, "_pointers", hints);
        Set(cup, "_pointer", cupHint);
        Set(cup, "_hand", Img("CupHand", 4, 8, active: false));

        // Decorations sits under a Beach object, and the tray holding the shell and the flag sits
        // under it.
        var decorations = Obj("Decorations", 10, 11, Obj("Beach"));
        var tray = Obj("Tray", 10, 11, decorations);
        foreach (var (name, x) in new[] { ("Shell", 9f), ("Flag", 11f) })
        {
            Img(name, x, 11, tray).AddComponent<Decoration>();
        }

        phases.onReset.AddListener(() =>
        {
            openings.SetActive(false);
            cup.gameObject.SetActive(false);
            decorations.SetActive(false);
        });
        // Step 0 is empty. Steps 1 to 4 show, in order, the spade, the openings, the cup and the
        // decorations.
        var steps = new UnityAction[] { () => { }, () => spade.gameObject.SetActive(true), () => openings.SetActive(true),
            () => cup.gameObject.SetActive(true), () => decorations.SetActive(true) };
        for (int i = 0; i < steps.Length; i++)
        {
            var phase = new SandCastlesManager.PhaseHandler.Phase { current = i, onCurrent = new UnityEvent() };
            phase.onCurrent.AddListener(steps[i]);
            phases.phases.Add(phase);
        }
    }
}
