// Plain stand-in for 2D Toolkit (tk2d, a renderer from the Asset Store): sprites keep their sprite's name and colour,
// a button sends its ActionDown message on a mouse press while enabled, and an animator times its clip.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public readonly List<string> spriteNames = new List<string>();

    public int GetSpriteIdByName(string name)
    {
        return spriteNames.IndexOf(name);
    }
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = new Color(1, 1, 1, 1);
    public string spriteName;

    /// <summary>
    /// This stub only records the name, while the tk2d sprite also rebuilds its mesh for the new
    /// sprite.
    /// </summary>
    public void SetSprite(int spriteId)
    {
        spriteName = Collection.spriteNames[spriteId];
    }
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string ActionDown;
    public float targetScale;

    void OnMouseDown()
    {
        if (enabled) targetObject.SendMessage(ActionDown);
    }
}

public class tk2dSpriteAnimationClip
{
    public float length;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    bool playing;
    float time;

    public void Play()
    {
        playing = true;
        time = 0;
    }

    void Update()
    {
        if (!playing || (time += Time.deltaTime) < DefaultClip.length) return;
        playing = false;
        if (AnimationCompleted != null) AnimationCompleted(this, DefaultClip);
    }
}
