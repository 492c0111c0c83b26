// The battle's prefabs, which the game loads by path from Resources (their art is not here). Each
// holds what its code looks up and nothing more: its scripts, the children it finds by name, the
// tag and layer it checks, an animation, and a collider sized for its contacts on the field (rows
// 0.9 apart, tiles 0.9 wide). One line a prefab; the clips they play are in Clips.txt.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Prefabs
{
    public static void Register()
    {
        // The clips: name, length in seconds, loop or once, then the events (time method).
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Clips.txt")))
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

        // Productors and fighters (SpriteInfo names the controller that its ID enables), with the points they fire
        // or pour from.
        Unit<PlantBase>("Productors/WaterPot", "PlantBase", "ProductPoint");
        Unit<PlantBase>("Productors/BigWaterPot", "PlantBase", "ProductPoint");
        Unit<F_BurShooter_Controller>("Fighters/BurShooter", "FighterBase", "FirePoint", "CrazyFirePoint");
        Unit<F_Carrot_Controller>("Fighters/Carrot", "F_Carrot_Controller");
        // The big burger bites an enemy of its row in its right or left finder; in frenzy its Attack box bites around
        // it (no row check there, so it is no taller than a row).
        Unit<F_Burger_Controller>("Fighters/Burger", "FighterBase", g =>
        {
            Box(Child(g, "FindLeft", -0.7f), 0.9f, 0.6f, typeof(F_Buger_FindLeft));
            Box(Child(g, "FindRight", 0.7f), 0.9f, 0.6f, typeof(F_Buger_FindRight));
            Box(Child(g, "Attack"), 1.8f, 0.6f, typeof(F_Burger_Attack));
        });
        // The fried egg throws eggs at its row; in frenzy crazy eggs fly up and fall on an enemy anywhere.
        Unit<F_FiredEgg_Controller>("Fighters/FiredEgg", "FighterBase", "FirePoint", "CrazyFirePoint");
        // The soda blows bubbles straight along its row and the rows above (FirePoint1) and below (FirePoint3); in
        // frenzy it leaves bubble bombs on the three tiles ahead in the three rows.
        Unit<F_Gas_Controller>("Fighters/Gas", "FighterBase", g => { Child(g, "FirePoint1", 0.3f, 0.9f); Child(g, "FirePoint2", 0.3f); Child(g, "FirePoint3", 0.3f, -0.9f); });
        // The hot-dog shooter fires at its row and, slanting, at the rows below (FirePoint1) and above (FirePoint2),
        // whose shots level off at the heights of FireDown and FireUp.
        Unit<F_H_Shooter_COntroller>("Fighters/H_Shooter", "FighterBase", g =>
        {
            foreach (string point in new[] { "FirePoint1", "FirePoint2", "FirePoint3" }) Child(g, point, 0.3f);
            Child(g, "FireUp", 0, 0.85f);
            Child(g, "FireDown", 0, -0.9f);
        });
        // The ice cube: enemies do not bite a Freeze unit; one that walks into it is frozen and the cube is used up.
        Unit<F_IceCube_Controller>("Fighters/IceCube", "FighterBase", g => g.GetComponent<SpriteInfo>().PlantType = "Freeze");
        // The jelly lunges at an enemy of its row; in frenzy it drops blasts on enemies, a tile wide.
        Unit<F_Jelly_Comtroller>("Fighters/Jelly", "FighterBase");
        Prefab("Fighters/Jelly_Crazy", g => Animated(Box(g, 0.9f, 0.9f, typeof(F_Jelly_Crazy))));
        // The chips shooter fires right from AttackPoint2 and left from AttackPoint1.
        Unit<F_M_Shooter_Controller>("Fighters/M_Shooter", "FighterBase", g => { Child(g, "AttackPoint1", -0.3f, 0.3f); Child(g, "AttackPoint2", 0.3f, 0.3f); });
        // The melon throws right from FirePoint1; in frenzy also down, left and up from 2, 3 and 4.
        Unit<F_Melon_Controller>("Fighters/Melon", "FighterBase", g => { Child(g, "FirePoint1", 0.3f); Child(g, "FirePoint2", 0, -0.3f); Child(g, "FirePoint3", -0.3f); Child(g, "FirePoint4", 0, 0.3f); });
        // The pressure cooker bursts on what touches it, with its own box.
        Unit<F_PreCook_Controller>("Fighters/PreCook", "FighterBase");
        // The grater lies flat: enemies walk over it (NoEnemy) and it cuts them on contact.
        Unit<F_Reibe_Controller>("Fighters/Reibe", "FighterBase", g => g.GetComponent<SpriteInfo>().PlantType = "NoEnemy");
        // The mustard pours over its row once put, then goes.
        Unit<F_Senf_Controller>("Fighters/Senf", "FighterBase");
        Unit<F_Toaster_Controller>("Fighters/Toaster", "FighterBase", "FirePoint");
        // The frenzy effect over a unit, whose clips' events start and end the frenzy.
        Prefab("Productors/CrazyEffects", g => Animated(g, typeof(CrazyEffectController)));
        // The row cleaner: a trigger as wide as a tile.
        Prefab("Fighters/Cleaner", g => Animated(Box(g, 1f, 0.6f, typeof(Cart_Controller))));

        // Weapons: inactive until the fighter has set their row and id, except the grater's blades and the mustard,
        // which the fighter never activates; they move themselves, but the egg, thrown at its target (a rigidbody).
        Weapon<WeaponBase>("W_Burger", "NormalWeapon", g => Animated(g));
        Weapon<WeaponBase>("W_BurgerCrazy", "NormalWeapon", g => Animated(g));
        Weapon<WeaponBase>("W_Egg", "UseGravityWeapon", g => Animated(g.AddComponent<Rigidbody>().gameObject));
        // The crazy egg's collider is off until it lands; it lands where its target was, so it is a tile wide.
        Weapon<Weapon_FiredEggg_Z>("W_EggCrazy", "NormalWeapon", g =>
        {
            Animated(g);
            ((BoxCollider)g.collider).size = new Vector3(0.9f, 0.3f, 1);
            g.collider.enabled = false;
        });
        Weapon<Weapon_Gas>("W_Bubble", "NormalWeapon");
        Weapon<Weapon_Gas_Z>("W_BubbleBomb", "NormalWeapon", g => Animated(g));
        Weapon<Weapon_H_ShooterBullet>("W_Sausage", "NormalWeapon", g => Animated(g));
        Weapon<Weapon_M_ShooterBullet>("W_Chips", "NormalWeapon", g => Animated(g));
        Weapon<Weapon_MelonKnife>("W_MelonKnife", "NormalWeapon", g => Animated(g));
        // The grater's blades are Ground: flying enemies pass over them.
        Weapon<Weapon_Reibe>("W_ReibeCrazy", "NormalWeapon", g => g.GetComponent<WeaponInfo>().WeaponType = "Ground", true);
        Weapon<Weapon_Senf>("W_Mustard", "Slow", g => Animated(g), true);
        Weapon<WeaponBase>("W_Toast", "NormalWeapon", g => Animated(g));
        Weapon<Weapon_Toast_Z>("W_ToastCrazy", "NormalWeapon", g => Animated(g));

        // Enemies (SpriteInfo names EnemyBase, which the wave enables, and the type that other code compares), and the
        // shadow under each.
        Enemy<E_Fly_Controller>("Fly", "Fly");
        // Beetles fly in over the row, bees follow their queen, locusts leap, snails steal magic water.
        Enemy<E_Beetles_Controller>("Beetles");
        Enemy<E_Bee_Controller>("Bee");
        Enemy<E_Locust_Controller>("Locust");
        Enemy<E_Snail_Controller>("Snail");
        // The dung beetle rolls dung balls into its row and the rows beside it.
        Enemy<E_DungBeetle_Controller>("DungBeetle");
        Enemy<E_DungBall_Controller>("DungBall");
        // The pupa on a cocoon tile: weapons and the win check pass it over by its type.
        Enemy<E_Pupa_Controller>("Pupa", "Pupa");
        // The zergling is thrown (a rigidbody, still until it jumps); the ejection throws it from FirePoint.
        Enemy<E_Zergling_Controller>("Zergling", null, g => g.AddComponent<Rigidbody>().isKinematic = true);
        Enemy<E_Ejection_Controller>("Ejection", "Ejection", g => Child(g, "FirePoint", -0.2f, 0.5f));
        // The queen bee: her bee waits at BeePoint.
        Enemy<E_QueenBee_Controller>("QueenBee", null, g => Child(g, "BeePoint", 0.3f, 0.6f));
        Prefab("Enemys/Shadow", g => Add(g, typeof(tk2dSprite)));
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

    /// <summary>A productor or fighter: SpriteInfo naming its CONTROLLER, the controller T (enabled once placed),
    /// health, frenzy, and the POINTS it fires or pours from, at its top right.</summary>
    static void Unit<T>(string path, string controller, params string[] points) where T : MonoBehaviour =>
        Unit<T>(path, controller, g => { foreach (string point in points) Child(g, point, 0.3f, 0.3f); });

    /// <summary>A productor or fighter as above, with what MORE adds.</summary>
    static void Unit<T>(string path, string controller, Action<GameObject> more) where T : MonoBehaviour
    {
        Prefab(path, g =>
        {
            g.AddComponent<SpriteInfo>().SpriteControllerName = controller;
            Animated(Box(g, 0.8f, 0.6f, typeof(Health), typeof(Damage), typeof(CrazyController)));
            g.AddComponent<T>().enabled = false;
            more(g);
        });
    }

    /// <summary>An enemy of TYPE (the SpriteInfo.EnemyType that other code compares), with what MORE adds.</summary>
    static void Enemy<T>(string name, string type = null, Action<GameObject> more = null) where T : EnemyBase
    {
        Prefab("Enemys/" + name, g =>
        {
            SpriteInfo info = g.AddComponent<SpriteInfo>();
            info.SpriteControllerName = "EnemyBase";
            info.EnemyType = type ?? string.Empty;
            Animated(Box(g, 0.6f, 0.8f, typeof(T)));
            more?.Invoke(g);
        });
    }

    /// <summary>A weapon on layer 11 with the TAG its targets check and what MORE adds; inactive unless ACTIVE.</summary>
    static void Weapon<T>(string name, string tag, Action<GameObject> more = null, bool active = false) where T : MonoBehaviour
    {
        Prefab("Weapons/" + name, g =>
        {
            g.tag = tag;
            g.layer = 11;
            Box(g, 0.3f, 0.3f, typeof(WeaponInfo), typeof(T));
            more?.Invoke(g);
            g.SetActive(active);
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
