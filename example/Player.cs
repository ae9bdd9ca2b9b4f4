// The host's part: the player's taps and keys, and what the phone and the game play do, as typed
// commands, one a line (the README lists them). A tap acts in a frame, and one more frame lets
// what it opened start before the next command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NativeUI;

public class Player
{
    readonly TextWriter output;

    public Player(TextWriter output) { this.output = output; }

    public void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string target = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                for (float t = 0f; t < float.Parse(target, CultureInfo.InvariantCulture); t += Time.deltaTime) Engine.Frame();
                break;
            case "look": Look(); break;
            case "quit": Application.Quit(); break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(target));
                Engine.Frame();
                break;
            default:
                Engine.Frame(Act(words, target));
                Engine.Frame();
                break;
        }
    }

    /// <summary>What the player or the phone does during the next frame.</summary>
    static Action Act(string[] words, string target)
    {
        switch (words[0])
        {
            case "click":
                GameObject clicked = Find(target);
                Toggle toggle = clicked.GetComponent<Toggle>();
                if (toggle != null) return () => toggle.isOn = !toggle.isOn;
                return clicked.GetComponent<Button>().onClick.Invoke;
            case "set":
                Slider slider = Find(string.Join(" ", words.Skip(1).SkipLast(1))).GetComponent<Slider>();
                return () => slider.value = float.Parse(words.Last(), CultureInfo.InvariantCulture);
            case "ok": return () => NativeDialog.Answer(true);
            case "cancel": return () => NativeDialog.Answer(false);
            case "show":
                GameObject hidden = Find(target, true);
                return () => hidden.SetActive(true);
            case "collide":
                Collision2D collision = new Collision2D(Find(words[1]));
                GameObject plate = Find(words[2]);
                return () => plate.SendMessage("OnCollisionEnter2D", collision);
            case "pause": return () => Engine.SendToAll("OnApplicationPause", true);
            case "resume": return () => Engine.SendToAll("OnApplicationPause", false);
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>The Nth object of that name ("NAME N", the first without N): the active ones, or all.</summary>
    static GameObject Find(string target, bool includeInactive = false)
    {
        int n;
        int space = target.LastIndexOf(' ');
        string name = target;
        if (space > 0 && int.TryParse(target.Substring(space + 1), out n)) name = target.Substring(0, space);
        else n = 1;
        GameObject found = Engine.Objects(includeInactive).Where(go => go.name == name).ElementAtOrDefault(n - 1);
        if (found == null) throw new ArgumentException("nothing named " + target);
        return found;
    }

    /// <summary>The active windows with their texts, toggles, sliders and shop cells, the phone's
    /// dialog, and the names that can be clicked.</summary>
    void Look()
    {
        var clickable = new List<string>();
        var seen = new Dictionary<string, int>();
        foreach (GameObject go in Engine.Objects())
        {
            // Numbered as Find counts: the Nth active object of that name.
            int n = seen[go.name] = seen.GetValueOrDefault(go.name) + 1;
            string name = n == 1 ? go.name : go.name + " " + n;
            if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) clickable.Add(name);
            Text text = go.GetComponent<Text>();
            Toggle toggle = go.GetComponent<Toggle>();
            Slider slider = go.GetComponent<Slider>();
            UIShopItem cell = go.GetComponent<UIShopItem>();
            if (go.GetComponent<CanvasGroup>() != null) output.WriteLine("[" + name + "]");
            if (text != null && go.transform.parent?.GetComponent<UIShopItem>() == null) output.WriteLine("  " + name + ": " + text.text);
            if (toggle != null) output.WriteLine("  " + name + (toggle.isOn ? ": on" : ": off"));
            if (slider != null) output.WriteLine("  " + name + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
            if (cell != null)
            {
                output.WriteLine("  " + name + ": " + cell.itemData.itemKey + ", " + cell.itemData.itemPrice + " coins"
                    + (cell.lockObj.activeSelf ? ", locked" : "") + (cell.imgSelected.gameObject.activeSelf ? ", selected" : ""));
            }
        }
        foreach (GameObject food in Engine.Objects().Where(go => go.CompareTag(GlobalManager.TAG_FoodObj))) output.WriteLine("food: " + food.name);
        if (NativeDialog.message != null) output.WriteLine("Phone dialog: " + NativeDialog.message + " [" + string.Join("/", NativeDialog.buttons) + "]");
        output.WriteLine("clickable: " + string.Join(", ", clickable));
    }
}
