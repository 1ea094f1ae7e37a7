/*
 * Turns typed lines into simulated touches. Execute splits a command and hands it to Tap, Hold,
 * Drag, Pinch, Type or Look. Tap, Hold and Drag go through Press, which refuses objects that Hit
 * rejects, then send the widget messages and raise the gesture events, calling Engine.Frame after
 * each step. Find and Look both walk the active hierarchy depth first through Active and Walk, so
 * the order in which Find counts NAME#N matches is the order Look prints. Bad input comes back as
 * one of three exception types, which Execute turns into a printed line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Typed commands in place of the touch screen: each touch reaches the widget kit as the engine's
/// OnPress, OnClick and OnDrag messages and the gesture kit as its events, and is followed by a
/// frame. `look` stands in for the renderer.
/// </summary>
public class TouchScreen
{
    /// <summary>
    /// Each drag is cut into this many equal steps, each with its own frame; an offset of (100, 0)
    /// moves (5, 0) per step.
    /// </summary>
    const int DragSteps = 20;
    readonly TextWriter output;

    public TouchScreen(TextWriter output) { this.output = output; }

    /// <summary>Runs one command; false when it was quit.</summary>
    public bool Execute(string line)
    {
        // Empty entries are dropped so that runs of spaces do not make empty words; a blank line
        // or one starting with # does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                case "tap": Tap(Find(words[1])); break;
                case "hold": Hold(Find(words[1]), Number(words[2])); break;
                case "drag":
                    GameObject pressed = Find(words[1]);
                    // With four words the two numbers are a raw offset; otherwise the offset runs
                    // from the pressed object's world position to the target's, and its z is
                    // dropped.
                    if (words.Length > 3) Drag(pressed, new Vector2(Number(words[2]), Number(words[3])));
                    else Drag(pressed, Find(words[2]).transform.position - pressed.transform.position);
                    break;
                case "pinch": Pinch(Number(words[1])); break;
                // The text is cut from the trimmed line rather than rebuilt from words, so spaces
                // inside it survive.
                case "type": Type(Find(words[1]), line.Trim().Substring(line.Trim().IndexOf(words[1]) + words[1].Length).Trim()); break;
                case "wait": Engine.Run(Number(words[1])); break;
                // Without a name, Look lists every active object from the roots.
                case "look": output.Write(Look(words.Length > 1 ? Find(words[1]) : null)); break;
                case "quit": return false;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // An ArgumentException carries its own message from Find, Hit or Type; a missing word
            // or a non-number means wrong usage.
            output.WriteLine(e is ArgumentException ? e.Message : "usage: tap NAME | hold NAME SECONDS | drag NAME TARGET | drag NAME DX DY | pinch AMOUNT | type NAME TEXT | wait SECONDS | look [NAME] | quit");
        }
        return true;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>An active object by name or path; NAME#2 is the second match, NAME#2/CHILD a child of it.</summary>
    public static GameObject Find(string name)
    {
        // "Item#2/Label" gives hash 4 and slash 6, so below is "Label", wanted is 2 and name is
        // "Item"; a # at position 0 is kept as part of the name.
        int wanted = 1, hash = name.LastIndexOf('#');
        string below = null;
        if (hash > 0)
        {
            int slash = name.IndexOf('/', hash);
            if (slash > 0) { below = name.Substring(slash + 1); name = name.Substring(0, slash); }
            wanted = int.Parse(name.Substring(hash + 1));
            name = name.Substring(0, hash);
        }
        foreach (GameObject go in Active())
        {
            string path = Path(go);
            // A match is the plain name, the full path or a path suffix; wanted is decremented
            // only on a match, so it reaches zero at the Nth one.
            if ((go.name == name || path == name || path.EndsWith("/" + name)) && --wanted == 0)
            {
                Transform child = below == null ? go.transform : go.transform.Find(below);
                if (child != null) return child.gameObject;
                // If the Nth match lacks the child, later matches are not tried and the lookup
                // fails.
                break;
            }
        }
        throw new ArgumentException("no active object " + name);
    }

    static List<GameObject> Active(GameObject under = null)
    {
        List<GameObject> found = new List<GameObject>();
        if (under != null) Walk(under.transform, found);
        else foreach (GameObject root in Engine.Objects) if (root.transform.parent == null) Walk(root.transform, found);
        return found;
    }

    static void Walk(Transform t, List<GameObject> found)
    {
        // An inactive object cuts off its whole subtree, and parents are listed before their
        // children.
        if (!t.gameObject.activeInHierarchy) return;
        found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), found);
    }

    static int Depth(GameObject go)
    {
        // Counts ancestors, so a root has depth 0.
        return go.transform.parent == null ? 0 : 1 + Depth(go.transform.parent.gameObject);
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    // A touch lands only on an object whose collider is on, as the widget kit's ray would.
    static void Hit(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null || !box.enabled || !go.activeInHierarchy) throw new ArgumentException("nothing to touch at " + go.name);
    }

    static Gesture Gesture(GameObject go, Vector2 position)
    {
        // Start and current position are the same, so a drag's offset begins at zero.
        return new Gesture { pickObject = go, startPosition = position, position = position };
    }

    public void Press(GameObject go)
    {
        Hit(go);
        go.SendMessage("OnPress", true);
        // The touch point is the object's world position.
        Gesture gesture = Gesture(go, go.transform.position);
        EasyTouch.Raise("On_TouchStart", gesture);
        EasyTouch.Raise("On_TouchDown", gesture);
    }

    public void Release(GameObject go, bool click)
    {
        go.SendMessage("OnPress", false);
        // Hold and Drag pass false, so only Tap produces OnClick.
        if (click) go.SendMessage("OnClick");
        EasyTouch.Raise("On_TouchUp", Gesture(go, go.transform.position));
    }

    public void Tap(GameObject go)
    {
        Press(go);
        Release(go, true);
        Engine.Frame();
    }

    public void Hold(GameObject go, float seconds)
    {
        Press(go);
        Gesture gesture = Gesture(go, go.transform.position);
        // Zero or negative seconds send no repeated TouchDown; otherwise actionTime grows by
        // Engine.FixedStep on each frame.
        for (float held = 0; held < seconds; held += Engine.FixedStep)
        {
            gesture.actionTime = held;
            EasyTouch.Raise("On_TouchDown", gesture);
            Engine.Frame();
        }
        Release(go, false);
        Engine.Frame();
    }

    public void Drag(GameObject go, Vector2 offset)
    {
        Press(go);
        Gesture gesture = Gesture(go, go.transform.position);
        // The position reaches start plus offset exactly on the last step.
        Vector2 step = offset * (1f / DragSteps);
        for (int i = 0; i < DragSteps; i++)
        {
            gesture.position = gesture.position + step;
            gesture.actionTime += Engine.FixedStep;
            // OnDrag gets the per-step delta, not the total so far.
            go.SendMessage("OnDrag", step);
            EasyTouch.Raise(i == 0 ? "On_DragStart" : "On_Drag", gesture);
            EasyTouch.Raise("On_TouchDown", gesture);
            Engine.Frame();
        }
        EasyTouch.Raise("On_DragEnd", gesture);
        Release(go, false);
        Engine.Frame();
    }

    public void Pinch(float amount)
    {
        // Only the size goes in deltaPinch; the sign picks the event, and zero counts as a pinch
        // in. No object is picked or checked.
        Gesture gesture = new Gesture { deltaPinch = Math.Abs(amount) };
        EasyTouch.Raise("On_TouchStart2Fingers", gesture);
        EasyTouch.Raise(amount > 0 ? "On_PinchOut" : "On_PinchIn", gesture);
        EasyTouch.Raise("On_PinchEnd", gesture);
        Engine.Frame();
    }

    public void Type(GameObject go, string text)
    {
        UIInput input = go.GetComponent<UIInput>();
        if (input == null) throw new ArgumentException(go.name + " takes no text");
        input.value = text;
        // Submit runs the input's onSubmit delegates with the value just set.
        input.Submit();
        Engine.Frame();
    }

    /// <summary>The active objects under one, with the texts, sprite names and colours that would be drawn.</summary>
    public static string Look(GameObject under)
    {
        StringBuilder text = new StringBuilder();
        // Depths are taken relative to the listed object, so it prints unindented.
        int top = under == null ? 0 : Depth(under);
        foreach (GameObject go in Active(under))
        {
            text.Append(' ', 2 * (Depth(go) - top)).Append(go.name);
            UILabel label = go.GetComponent<UILabel>();
            // Newlines are escaped so that each object stays on one line.
            if (label != null && label.enabled) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && sprite.spriteName != string.Empty) text.Append(" [").Append(sprite.spriteName).Append(']');
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget != null && widget.enabled && widget.color != Color.white) text.Append(" ").Append(widget.color);
            UISlider slider = go.GetComponent<UISlider>();
            // Shows at most two decimals: 0.333 prints as 0.33 and 1 as 1.
            if (slider != null) text.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            text.AppendLine();
        }
        return text.ToString();
    }
}
