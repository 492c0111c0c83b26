// The fighters M_Shooter, Melon, PreCook, Reibe, Senf and Toaster, and their weapons. Their clips are
// in Clips.FightersB.txt.
using System;
using UnityEngine;

static partial class Prefabs
{
    static partial void FightersB()
    {
        // The chips shooter fires right from AttackPoint2 and left from AttackPoint1.
        FighterWith<F_M_Shooter_Controller>("M_Shooter", g => { Child(g, "AttackPoint1", -0.3f, 0.3f); Child(g, "AttackPoint2", 0.3f, 0.3f); });
        // The melon throws right from FirePoint1; in frenzy also down, left and up from 2, 3 and 4.
        FighterWith<F_Melon_Controller>("Melon", g => { Child(g, "FirePoint1", 0.3f); Child(g, "FirePoint2", 0, -0.3f); Child(g, "FirePoint3", -0.3f); Child(g, "FirePoint4", 0, 0.3f); });
        // The pressure cooker bursts on what touches it, with its own box.
        Unit<F_PreCook_Controller>("Fighters/PreCook", "FighterBase");
        // The grater lies flat: enemies walk over it (NoEnemy) and it cuts them on contact.
        FighterWith<F_Reibe_Controller>("Reibe", g => g.GetComponent<SpriteInfo>().PlantType = "NoEnemy");
        // The mustard pours over its row once put, then goes.
        Unit<F_Senf_Controller>("Fighters/Senf", "FighterBase");
        Unit<F_Toaster_Controller>("Fighters/Toaster", "FighterBase", "FirePoint");

        // Their weapons move themselves (no rigidbody). The chips, knives and toasts are inactive until
        // the fighter has set their row and id; the fighter never activates the grater's blades and the
        // mustard, which stay where they are put.
        SelfMovedWeapon<Weapon_M_ShooterBullet>("W_Chips", "NormalWeapon");
        SelfMovedWeapon<Weapon_MelonKnife>("W_MelonKnife", "NormalWeapon");
        SelfMovedWeapon<Weapon_Reibe>("W_ReibeCrazy", "NormalWeapon", true, "Ground");
        SelfMovedWeapon<Weapon_Senf>("W_Mustard", "Slow", true);
        SelfMovedWeapon<WeaponBase>("W_Toast", "NormalWeapon");
        SelfMovedWeapon<Weapon_Toast_Z>("W_ToastCrazy", "NormalWeapon");
    }

    /// <summary>A fighter as Unit makes it (its controller is a FighterBase), finished by MORE.</summary>
    static void FighterWith<T>(string name, Action<GameObject> more) where T : FighterBase
    {
        Prefab("Fighters/" + name, g =>
        {
            g.AddComponent<SpriteInfo>().SpriteControllerName = "FighterBase";
            Animated(Box(g, 0.8f, 0.6f, typeof(Health), typeof(Damage), typeof(CrazyController)));
            g.AddComponent<T>().enabled = false;
            more(g);
        });
    }

    /// <summary>A weapon on layer 11 with the TAG its targets check, which moves itself (no rigidbody);
    /// ACTIVE when the fighter never activates it; TYPE "Ground" for what flying enemies pass over.</summary>
    static void SelfMovedWeapon<T>(string name, string tag, bool active = false, string type = "") where T : MonoBehaviour
    {
        Prefab("Weapons/" + name, g =>
        {
            g.tag = tag;
            g.layer = 11;
            Animated(Box(g, 0.3f, 0.3f, typeof(WeaponInfo), typeof(T)));
            g.GetComponent<WeaponInfo>().WeaponType = type;
            g.SetActive(active);
        });
    }
}
