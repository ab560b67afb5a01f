// Stand-in for the game's four Unity scenes (not in this repository): each level's builder makes the named objects
// that its scripts look up, as blank props, with the button wiring that the scenes held.
using System;
using UnityEngine;

public static class Levels
{
    public static readonly Action[] All = { Menu, Kitchen, Filling, Decoration };

    // One sprite collection holding every sprite name the game asks for.
    static readonly tk2dSpriteCollectionData sprites = new tk2dSpriteCollectionData();

    static Levels()
    {
        foreach (var n in new[] { "1", "2", "3" })
            sprites.spriteNames.AddRange(new[] { n, "1st-lyer" + n, "after-fridge" + n, n + "shape", n + "lyer", n + "cookies" });
    }

    // A blank prop: renderer, sound, particles, collider and sprite.
    static GameObject Prop(string name)
    {
        var prop = new GameObject(name);
        prop.AddComponent<Renderer>();
        prop.AddComponent<AudioSource>();
        prop.AddComponent<ParticleSystem>();
        prop.AddComponent<BoxCollider>();
        prop.AddComponent<tk2dSprite>().Collection = sprites;
        return prop;
    }

    static void Props(params string[] names)
    {
        foreach (var name in names) Prop(name);
    }

    // A layer that the level grows, starting at scale 0.
    static GameObject Layer(string name)
    {
        var layer = Prop(name);
        layer.transform.localScale = new Vector3(0, 0, 0);
        return layer;
    }

    // A layer that the level reveals, starting at alpha 0.
    static void Hidden(string name)
    {
        Prop(name).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
    }

    static GameObject Button(string name, string action, GameObject target)
    {
        var button = Prop(name).AddComponent<tk2dButton>();
        button.ActionDown = action;
        button.targetObject = target;
        return button.gameObject;
    }

    static void Menu()
    {
        var menu = Prop("MainMenu");
        menu.AddComponent<MainMenu>();
        Button("Play", "PlayBtn", menu).AddComponent<ButtonRotation>();
        Button("More", "MoreBtn", menu);
        if (GameObject.Find("MainSound") == null) Prop("MainSound").AddComponent<SoundController>();
        Props("Particle System", "Plan", "clickSound");
    }

    static void Kitchen()
    {
        var kitchen = Prop("Kitchen");
        kitchen.AddComponent<KitchenScene>();
        Prop("MilkJug").AddComponent<Drag>();
        Layer("BeansLayer").AddComponent<tk2dSpriteAnimator>().DefaultClip = new tk2dSpriteAnimationClip { length = 3 };
        foreach (var name in new[] { "MilkJugLayer", "EggLayer", "ChessLayer" }) Layer(name);
        Props("MilkAnimation", "milkSound", "EggBowl", "Egg", "ChessBowl", "Chess", "BeansBowl", "Bean", "Spoon");
        Button("Next", "NextBtn", kitchen);
        Props("ClapEnd", "ClickSound", "Particle System");
    }

    static void Filling()
    {
        var filling = Prop("Filling");
        filling.AddComponent<FillingScene>();
        for (int shape = 1; shape <= 3; shape++) Prop("Shape" + shape).AddComponent<ShapeButton>().shape = shape;
        Layer("ShapesLayer");
        Layer("FillLayer");
        Button("Pane", "PaneBtn", filling);
        Button("Next", "NextBtn", filling);
        Props("BgT", "Shapes", "PaneLayer", "Door", "EnterSound", "GoodWork", "ClickSound", "Particle System");
    }

    static void Decoration()
    {
        var decoration = Prop("Decoration");
        decoration.AddComponent<Decoration>();
        Props("Chocolate");
        Hidden("LiquidLayer");
        Hidden("BeansLayer");
        Button("Liquid", "Liquied", decoration);
        Button("Cookies", "Cookies", decoration);
        Button("Next", "NextBtn", decoration);
        Props("ClickSound", "Particle System");
    }
}

// The filling scene's shape buttons: a press selects that shape.
public class ShapeButton : MonoBehaviour
{
    public int shape;

    void OnMouseDown()
    {
        GameObject.Find("Filling").SendMessage("SelectShape", shape);
    }
}
