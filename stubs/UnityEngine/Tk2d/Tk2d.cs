// Stand-in for 2D Toolkit (tk2d, global namespace): sprites and text meshes keep what is set, tk2dUIItem raises its
// events for the player's touch commands, layout containers and scroll areas keep their items in order.
// Not 2D Toolkit's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
    internal string spriteName = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int SortingOrder;
    public tk2dSpriteDefinition CurrentSprite => new() { name = spriteName };
    public bool SetSprite(string spriteName) { this.spriteName = spriteName; return true; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new(50, 50);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play() { }
}

public class tk2dCamera : MonoBehaviour { }
public class tk2dUISoundItem : MonoBehaviour { }
public class tk2dUIDragItem : MonoBehaviour { }
public class tk2dUIBaseDemoController : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown, OnRelease, OnClick;
    // The message target that a scene sets on a button: a click (a release) sends SendMessageOnClickMethodName
    // (SendMessageOnReleaseMethodName) to it.
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "", SendMessageOnReleaseMethodName = "";
    // Raises one event (for the player's down/release/click); a handler's exception is printed like Unity's console.
    internal void Raise(string which)
    {
        var e = which == "OnDown" ? OnDown : which == "OnRelease" ? OnRelease : OnClick;
        try { e?.Invoke(); } catch (Exception x) { Engine.Report(x, "tk2dUIItem." + which); }
        string message = which == "OnClick" ? SendMessageOnClickMethodName : which == "OnRelease" ? SendMessageOnReleaseMethodName : "";
        if (sendMessageTarget != null && message != "") sendMessageTarget.SendMessage(message);
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    float value;
    public float Value { get => value; set => this.value = Math.Clamp(value, 0f, 1f); }
}

[Serializable]
public class tk2dUILayoutItem
{
    public tk2dUILayout layout;
    public static tk2dUILayoutItem FixedSizeLayoutItem() => new();
}

public class tk2dUILayout : MonoBehaviour { }

public class tk2dUILayoutContainer : tk2dUILayout
{
    public List<tk2dUILayoutItem> layoutItems = new();
    public int ItemCount => layoutItems.Count;
    public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
    {
        item.layout = layout;
        layoutItems.Insert(index, item);
        layout.transform.parent = transform;
    }
    public void RemoveLayout(tk2dUILayout layout)
    {
        var i = layoutItems.FindIndex(x => x.layout == layout);
        if (i >= 0) layoutItems.RemoveAt(i);
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public tk2dUILayoutContainer ContentLayoutContainer;
    public float ContentLength;
    public bool allowSwipeScrolling = true;
    // Each fixed-size item counts one unit of length.
    public float MeasureContentLength() => ContentLayoutContainer == null ? 0 : ContentLayoutContainer.ItemCount;
}
