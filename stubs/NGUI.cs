// Stand-in for NGUI, the UI library, which no registry serves: only the members that the game's
// scripts call, written from those calls. Clicks and presses arrive as the OnClick and OnPress
// messages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Hands the OnClick and OnPress messages of its object to its delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public static class NGUITools
{
    /// <summary>Both ends are included.</summary>
    public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem
{
    public int id;
    public string name;
    public int minItemLevel = 1;
    public int maxItemLevel = 1;
}

/// <summary>Holds the items that a scene knows.</summary>
public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    /// <summary>The item with that id among the items of the scene's databases, or null.</summary>
    public static InvBaseItem FindByID(int id)
    {
        return Object.FindObjectsOfType(typeof(InvDatabase)).Cast<InvDatabase>().SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
    }
}

public class InvGameItem
{
    public enum Quality { Broken, Worn, Plain, Common, Fine, Sturdy, Superior, Rare, Enchanted, Epic, Heroic, Legendary }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality;
    public int itemLevel;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}

/// <summary>Holds what its object has equipped.</summary>
public class InvEquipment : MonoBehaviour
{
    public List<InvGameItem> equippedItems = new List<InvGameItem>();

    public void Equip(InvGameItem item) { equippedItems.Add(item); }
}
