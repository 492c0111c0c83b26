// The battle's prefabs, which the game loads by path from Resources (their art is not here). Each
// holds what its code looks up and nothing more: its scripts, the children it finds by name, the
// tag and layer it checks, an animation, and a collider sized for its contacts on the field (rows
// 0.9 apart, tiles 0.9 wide). One line a prefab; the clips they play are in Clips.txt.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static partial class Prefabs
{
    static partial void FightersA();
    static partial void FightersB();
    static partial void Enemies();

    public static void Register()
    {
        // The clips: name, length in seconds, loop or once, then the events (time method).
        foreach (string line in Directory.GetFiles(AppContext.BaseDirectory, "Clips*.txt").SelectMany(File.ReadAllLines))
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 3 || w[0].StartsWith("#")) continue;
            Scenes.Clip(w[0], Num(w[1]), w[2] == "loop",
                Enumerable.Range(0, (w.Length - 3) / 2).Select(i => (Num(w[3 + 2 * i]), w[4 + 2 * i])).ToArray());
        }

        // Ground tiles: a trigger the enemies of its row walk over, and the touch detectors that
        // placing a card turns on.
        foreach (string ground in new[] { "Ground_Normal", "Ground_Stone", "Ground_Wood", "Ground_Hole", "Ground_Cocoon" })
            Prefab("Grounds/" + ground, g => Box(g, 0.9f, 0.9f, typeof(GroundClipController), typeof(tk2dSlicedSprite),
                typeof(FingerHoverDetector), typeof(TapRecognizer), typeof(FingerUpDetector), typeof(ScreenRaycaster)));
        foreach (string background in new[] { "BG01", "BG02", "BG03" })
            Prefab("Backgrounds/" + background, g => { });
        // A wave and its groups of enemies: disabled until the wave controller starts them.
        Prefab("Wave/WaveOne", g => g.AddComponent<WaveOneController>().enabled = false);
        Prefab("Wave/WaveOneEnemy", g => g.AddComponent<WaveEnemyController>().enabled = false);

        // Productors and fighters (SpriteInfo names the controller that its ID enables).
        Unit<PlantBase>("Productors/WaterPot", "PlantBase", "ProductPoint");
        Unit<PlantBase>("Productors/BigWaterPot", "PlantBase", "ProductPoint");
        Unit<F_BurShooter_Controller>("Fighters/BurShooter", "FighterBase", "FirePoint", "CrazyFirePoint");
        Unit<F_Carrot_Controller>("Fighters/Carrot", "F_Carrot_Controller");
        // The frenzy effect over a unit, whose clips' events start and end the frenzy.
        Prefab("Productors/CrazyEffects", g => Animated(g, typeof(CrazyEffectController)));
        // The row cleaner: a trigger as wide as a tile.
        Prefab("Fighters/Cleaner", g => Animated(Box(g, 1f, 0.6f, typeof(Cart_Controller))));

        // Weapons: inactive until the fighter has set their row and id.
        SelfMovedWeapon<WeaponBase>("W_Burger", "NormalWeapon");
        SelfMovedWeapon<WeaponBase>("W_BurgerCrazy", "NormalWeapon");

        // Enemies (SpriteInfo names EnemyBase, which the wave enables), and the shadow under each.
        Enemy<E_Fly_Controller>("Fly");
        Prefab("Enemys/Shadow", g => { });
        Prefab("Effect/IceEffect", g => Animated(g, typeof(IceEffect)));

        // Drops: magic water from the sky and from the productors, gold and sugar.
        Drop<SceneOneEnergyController>("Energy/_Energy", "Energy");
        Drop<EnergyOneController>("Energy/Energy", "Energy");
        Drop<EnergyOneController>("Energy/SmallEnergy", "Energy", small => small.ID = 2);
        Prefab("Energy/Money", g => Animated(Box(g, 0.5f, 0.5f, typeof(GoldsScript)), null, "Money_Effect").collider.enabled = false);
        Prefab("Energy/Sugar", g => Animated(Box(g, 0.5f, 0.5f, typeof(SugarScript))).collider.enabled = false);
        Prefab("Energy/ReadyGo", g => Animated(g, null, "ReadyGo"));

        // The star lines over the third row, and the special skills' effects.
        Prefab("Productors/RedLine", g => Add(g, typeof(RedLineController), typeof(tk2dSprite)));
        Prefab("Productors/BlueLine", g => Add(g, typeof(BlueLineController), typeof(tk2dSprite)));
        Prefab("Effect/MagicIce", g => { });
        Prefab("Effect/Magipoison", g => { Add(Child(g, "bg"), typeof(tk2dSprite)); Child(g, "Magipoison_bottle"); });
        Prefab("Effect/MagiBoom", g => { Add(Child(g, "Sprite"), typeof(tk2dSprite)); Child(g, "MagiBoom_01"); });
        Prefab("Effect/MagiBoom_02_GroundExplosion", g => { });
        FightersA();
        FightersB();
        Enemies();
    }

    static float Num(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>The prefab at Prefabs/PATH: an object named after the path's last part, set up by BUILD.</summary>
    static void Prefab(string path, Action<GameObject> build)
    {
        Scenes.Prefab("Prefabs/" + path, () =>
        {
            GameObject g = Scenes.Asset(path.Substring(path.LastIndexOf('/') + 1));
            build(g);
            return g;
        });
    }

    static GameObject Add(GameObject g, params Type[] components)
    {
        foreach (Type t in components)
            if (t != null) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
        return g;
    }

    static GameObject Child(GameObject g, string name, float x = 0, float y = 0)
    {
        GameObject child = Scenes.Asset(name, g.transform);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>A trigger box of W x H around the object, with the components.</summary>
    static GameObject Box(GameObject g, float w, float h, params Type[] components)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, 1);
        box.isTrigger = true;
        return Add(g, components);
    }

    /// <summary>An animation (playing CLIP when it starts), with the component.</summary>
    static GameObject Animated(GameObject g, Type component = null, string clip = null)
    {
        Animation a = g.AddComponent<Animation>();
        if (clip != null) a.clip = new AnimationClip { name = clip };
        return Add(g, component);
    }

    /// <summary>A productor or fighter: SpriteInfo naming its CONTROLLER, the controller T (enabled
    /// once placed), health, frenzy, and the POINTS it fires or pours from, at its top right.</summary>
    static void Unit<T>(string path, string controller, params string[] points) where T : MonoBehaviour
    {
        Prefab(path, g =>
        {
            g.AddComponent<SpriteInfo>().SpriteControllerName = controller;
            Animated(Box(g, 0.8f, 0.6f, typeof(Health), typeof(Damage), typeof(CrazyController)));
            g.AddComponent<T>().enabled = false;
            foreach (string point in points) Child(g, point, 0.3f, 0.3f);
        });
    }

    /// <summary>An enemy: SpriteInfo naming EnemyBase, the controller T, and its body.</summary>
    static void Enemy<T>(string name) where T : EnemyBase
    {
        Prefab("Enemys/" + name, g =>
        {
            g.AddComponent<SpriteInfo>().SpriteControllerName = "EnemyBase";
            Animated(Box(g, 0.6f, 0.8f, typeof(T)));
        });
    }

    /// <summary>A weapon on layer 11 with the TAG its targets check: thrown (a rigidbody) or shot.</summary>
    static void Weapon<T>(string name, string tag) where T : MonoBehaviour
    {
        Prefab("Weapons/" + name, g =>
        {
            g.tag = tag;
            g.layer = 11;
            g.AddComponent<Rigidbody>();
            Animated(Box(g, 0.3f, 0.3f, typeof(WeaponInfo), typeof(T)));
            g.SetActive(false);
        });
    }

    /// <summary>A drop of magic water: it rises and floats (a rigidbody), and its child Energy2
    /// sparkles when touched.</summary>
    static void Drop<T>(string path, string tag, Action<T> set = null) where T : MonoBehaviour
    {
        Prefab(path, g =>
        {
            g.tag = tag;
            g.AddComponent<Rigidbody>();
            Animated(Box(g, 0.5f, 0.5f));
            T drop = g.AddComponent<T>();
            set?.Invoke(drop);
            Child(g, "Energy2").AddComponent<tk2dSpriteAnimator>();
        });
    }
}
