using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the battle rests on, through the game's classes: a fighter set up as its prefab is,
/// standing on a ground tile of a minimal battle scene.
/// </summary>
public class BattleRulesTests
{
    const int BurShooterID = 11;
    GameObject tile;

    // The ground tile (row 1, col 2), the sound manager, and a BurShooter placed on the tile as
    // PlaceOnGround places it (row/col/type set, the tile holds it, then the ID enables it).
    F_BurShooter_Controller Battle()
    {
        Scenes.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("m_Guid", "1");
        BuildGlobalConfigurations.getInstance().GetGlobelConfigurations();
        PlayerData.getInstance().LoadData();
        GameData._PlayerPause = GameData._Win = GameData._Lost = false;
        Scenes.Placeholder("tk2dCamera");
        Scenes.Placeholder("SceneManager");
        Scenes.AddScript<SoundController>(Scenes.Create("SoundManager"));

        GameObject ground = Scenes.Create("GroundManager");
        GroundController gc = ground.AddComponent<GroundController>();
        gc.enabled = false; // the level's grid is not built; the one row is set by hand
        GameObject row = Scenes.Create("Row1", null, ground.transform);
        row.AddComponent<GroundRowController>();
        tile = Scenes.Create("Clip", null, row.transform);
        GroundClipController clip = tile.AddComponent<GroundClipController>();
        clip.Row = 1;
        clip.Col = 2;
        row.GetComponent<GroundRowController>().GroundRow[1] = tile;
        gc.RowManager = new[] { row };

        GameObject unit = Scenes.Create("BurShooter", "PlantRow_1");
        unit.layer = 10;
        SpriteInfo info = unit.AddComponent<SpriteInfo>();
        info.SpriteControllerName = "FighterBase";
        info.SpriteType = SPRITE_INFO.Fighter;
        unit.AddComponent<Health>();
        unit.AddComponent<Damage>();
        unit.AddComponent<CrazyController>();
        unit.AddComponent<Animation>();
        unit.AddComponent<BoxCollider>();
        F_BurShooter_Controller f = unit.AddComponent<F_BurShooter_Controller>();
        f.enabled = false;
        info.Row = 1;
        info.Col = 2;
        clip.PlantObj = unit;
        info.ID = BurShooterID;
        return f;
    }

    [Fact]
    public void FighterIsPutThenIdlesAndFightsAnEnemyInItsRow()
    {
        F_BurShooter_Controller f = Battle();
        Assert.True(f.enabled);
        f.Init();
        Assert.Equal(FighterBase.FIGHTER_STATE.PUT, f.Fighter_State);
        Assert.Same(tile, f.GroundClipObj);
        float hp = (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_HP);
        Assert.Equal((int)(300 * hp), f.health.HealthPoint);

        Player.Run(new StringReader("wait 1"));
        Assert.Equal(FighterBase.FIGHTER_STATE.IDLE, f.Fighter_State);
        Assert.Equal("BurShooter_idle", f.animation.playing);

        // It fights once FireRate (1.5 s) has passed since its last shot (none yet: game time 0).
        GameObject enemy = Scenes.Create("Zergling", "EnemyRow_1");
        enemy.layer = 12;
        enemy.AddComponent<SpriteInfo>();
        enemy.transform.position = new Vector3(3, 0, 0);
        Player.Run(new StringReader("wait 1"));
        Assert.Equal(FighterBase.FIGHTER_STATE.FIGHT, f.Fighter_State);
        Assert.Equal("BurShooter_attack", f.animation.playing);

        // The attack clip's event throws the fighter's weapon (table weapon 101) along its row.
        Player.Run(new StringReader("send BurShooter F_BurShooter_Fire"));
        WeaponBase w = GameObject.Find("W_Burger(Clone)").GetComponent<WeaponBase>();
        Assert.Equal(101, w.ID);
        Assert.Equal(1, w.Row);
    }

    [Fact]
    public void DamageToZeroKillsTheFighterAndFreesItsTile()
    {
        F_BurShooter_Controller f = Battle();
        Player.Run(new StringReader("wait 1"));
        GameObject unit = f.gameObject;

        unit.GetComponent<Damage>().DoDamage(f.health.HealthPoint - 1);
        Player.Run(new StringReader("wait 0.1"));
        Assert.True(unit != null);

        unit.GetComponent<Damage>().DoDamage(1);
        Player.Run(new StringReader("wait 0.1"));
        Assert.True(unit == null);
        Assert.Null(tile.GetComponent<GroundClipController>().PlantObj);
    }

    [Fact]
    public void ShovelUprootRefundsTheCostAsEnergyAndFreesTheTile()
    {
        F_BurShooter_Controller f = Battle();
        Player.Run(new StringReader("wait 1"));
        ((GameObject)Resources.Load("Prefabs/Energy/Energy", typeof(GameObject))).tag = "Energy";
        ((GameObject)Resources.Load("Prefabs/Energy/SmallEnergy", typeof(GameObject))).tag = "SmallEnergy";

        UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_SHOVEL;
        Player.Run(new StringReader("tap BurShooter\nwait 1"));

        Assert.True(f == null);
        Assert.Null(tile.GetComponent<GroundClipController>().PlantObj);
        int refund = (int)(100 * (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL));
        int value = GlobalData.gEnergyData[0].Value * GameObject.FindGameObjectsWithTag("Energy").Length;
        foreach (GameObject small in GameObject.FindGameObjectsWithTag("SmallEnergy"))
            value += small.GetComponent<EnergyOneController>().SmallValue;
        Assert.True(refund > 0);
        Assert.Equal(refund, value);
    }
}
