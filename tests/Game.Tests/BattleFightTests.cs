using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle of the first level (scene 4) as a player past the guide plays it: the waves, the fight, the drops,
/// the frenzy, the cart and the end. Unit and enemy prefabs are not here: the test sets them up as their prefabs
/// would be (a placed unit on its tile, the enemy prefab that the waves load), and sends the animation events of
/// their clips with `send`.
/// </summary>
public class BattleFightTests
{
    const int FlyHP = 100;

    // A player past the guide picks the first three cards and begins; 3.5 s later the war starts. The enemy prefab
    // of the level (Fly) is set up as it would be: SpriteInfo naming its controller, Health, Damage, the controller,
    // a collider.
    static GameSession Battle()
    {
        GameSession game = new GameSession(4);
        PlayerData.getInstance().m_GuideID = 23;
        GameObject fly = Prefab("Prefabs/Enemys/Fly");
        fly.AddComponent<SpriteInfo>().SpriteControllerName = "EnemyBase";
        fly.AddComponent<E_Fly_Controller>().PlantCollider = null; // runtime state, empty in the prefab
        fly.AddComponent<BoxCollider>();
        fly.AddComponent<Animation>();
        string card = "click SeclectPlantBoard/m_FrontParentObj/Basefrontobj(Clone)\n";
        game.Run("wait 8\n" + card + card + card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 3.5");
        Assert.True(GameData._StartWar);
        return game;
    }

    static GameObject Prefab(string path) => (GameObject)Resources.Load(path, typeof(GameObject));

    // A unit that PlaceOnGround has put on tile (row, col): at the tile's x and the plant row's y, on its layer and
    // row tag, held by the tile, with the ground cursor on the tile; setting the ID enables its controller.
    static T Unit<T>(string name, int id, int row, int col) where T : MonoBehaviour
    {
        GroundController ground = GameObject.Find("GroundManager").GetComponent<GroundController>();
        GameObject tile = ground.RowManager[row - 1].GetComponent<GroundRowController>().GroundRow[col - 1];
        float y = GameObject.Find("PlantManager").GetComponent<PlantController>().RowManager[row - 1].transform.position.y;
        GameObject unit = Scenes.Create(name, "PlantRow_" + row);
        bool productor = typeof(PlantBase).IsAssignableFrom(typeof(T));
        unit.layer = productor ? 9 : 10;
        unit.transform.position = new Vector3(tile.transform.position.x, y, 0.1f);
        Scenes.Create(productor ? "ProductPoint" : "FirePoint", null, unit.transform);
        SpriteInfo info = unit.AddComponent<SpriteInfo>();
        info.SpriteControllerName = productor ? "PlantBase" : "FighterBase";
        unit.AddComponent<CrazyController>();
        unit.AddComponent<Animation>();
        unit.AddComponent<BoxCollider>();
        T controller = unit.AddComponent<T>();
        controller.enabled = false;
        info.Row = row;
        info.Col = col;
        ground.CurRow = row;
        ground.CurCol = col;
        tile.GetComponent<GroundClipController>().PlantObj = unit;
        info.ID = id;
        return controller;
    }

    // An enemy of the level's prefab at x in a row, as a wave spawns it.
    static GameObject Enemy(int row, float x)
    {
        Vector3 anchor = GameObject.Find("EnemyManager").GetComponent<EnemyController>().RowManager[row - 1].transform.position;
        GameObject e = (GameObject)UnityEngine.Object.Instantiate(Prefab("Prefabs/Enemys/Fly"), new Vector3(x, anchor.y, anchor.z), Quaternion.identity);
        e.tag = "EnemyRow_" + row;
        e.layer = 12;
        e.GetComponent<SpriteInfo>().Row = row;
        e.GetComponent<SpriteInfo>().ID = 1;
        return e;
    }

    static GameObject[] InRow(int row) => GameObject.FindGameObjectsWithTag("EnemyRow_" + row);

    [Fact]
    public void WavesComeOnTimeInTheirRowsAndTheUnitsFight()
    {
        using GameSession game = Battle();
        F_BurShooter_Controller shooter = Unit<F_BurShooter_Controller>("BurShooter", 11, 1, 3);
        PlantBase pot = Unit<PlantBase>("WaterPot", 1, 2, 9);
        Prefab("Prefabs/Energy/Energy").AddComponent<EnergyOneController>();
        GameObject burger = Prefab("Prefabs/Weapons/W_Burger");
        burger.tag = "UseGravityWeapon";
        burger.layer = 11;
        WeaponBase weapon = burger.AddComponent<WeaponBase>();
        weapon.Target = null; // runtime state, empty in the prefab
        weapon.CrazyTarget = null;
        burger.AddComponent<BoxCollider>().isTrigger = true;
        game.Run("wait 0.5\nsend BurShooter F_BurShooter_AfterPut\nsend WaterPot AfterPut");

        // Wave 1 starts its groups 10 s after the war starts: one Fly in row 1 within its first 5 s.
        game.Run("wait 9");
        Assert.Empty(Enumerable.Range(1, 5).SelectMany(InRow));
        game.Run("wait 6");
        GameObject fly = Assert.Single(InRow(1));
        Assert.Empty(Enumerable.Range(2, 4).SelectMany(InRow));
        Assert.Equal(12, fly.layer);
        Assert.Equal(1f, fly.transform.position.y, 3);
        Assert.InRange(fly.transform.position.x, 4.5f, 6.99f);
        Assert.Equal("Fly_walk", fly.animation.playing);

        // The shooter attacks its row; its clip throws the burger at the Fly, which loses the burger's force.
        Assert.Equal(FighterBase.FIGHTER_STATE.FIGHT, shooter.Fighter_State);
        game.Run("send BurShooter F_BurShooter_Fire\nwait 1\nsend BurShooter F_BurShooter_AfterFire");
        Assert.Equal(FlyHP - 20, fly.GetComponent<Health>().HealthPoint);
        for (int i = 0; i < 4; i++) game.Run("wait 0.6\nsend BurShooter F_BurShooter_Fire\nwait 1\nsend BurShooter F_BurShooter_AfterFire");
        EnemyBase enemy = fly.GetComponent<EnemyBase>();
        Assert.Equal(EnemyBase.ENEMY_STATE.DIE01, enemy.Enemy_State);
        Assert.Equal("Fly_die", fly.animation.playing);
        Assert.Empty(InRow(1));
        game.Run("send Fly(Clone) AfterDead\nwait 0.5");
        Assert.True(fly == null);
        Assert.Equal(FlyHP, GameData._GameLevelMarks);
        Assert.NotNull(GameObject.Find("Money(Clone)"));

        // The pot makes energy every 12 s: its product clip drops one.
        Assert.Equal(PlantBase.PLANT_STATE.PRODUCT, pot.Plant_State);
        game.Run("send WaterPot DoProduct\nsend WaterPot AfterProduct");
        Assert.NotNull(GameObject.Find("Energy(Clone)").GetComponent<EnergyOneController>());

        // Row 2's first Fly comes 10 s into the wave, walks into the pot and bites it each second.
        GameObject biter = Assert.Single(InRow(2));
        game.Run("wait 3");
        Assert.Equal(EnemyBase.ENEMY_STATE.EAT, biter.GetComponent<EnemyBase>().Enemy_State);
        Assert.Same(pot.gameObject, biter.GetComponent<EnemyBase>().PlantCollider);
        int hp = pot.health.HealthPoint;
        Assert.True(hp < 300);
        game.Run("wait 2");
        Assert.Equal(hp - 20, pot.health.HealthPoint);
    }

    [Fact]
    public void SkyEnergyGoldAndSugarFlyToTheirBoxesOncePicked()
    {
        using GameSession game = Battle();
        GameObject sugar = Prefab("Prefabs/Energy/Sugar");
        sugar.AddComponent<SugarScript>();
        sugar.AddComponent<Animation>();
        sugar.AddComponent<BoxCollider>().enabled = false;
        PlayerData pd = PlayerData.getInstance();
        int energy = pd.m_Energy;

        // Magic water falls from the sky 8 s into the war. A touch plays its "Energy2" clip, whose end event
        // (GetSunLight) sends it to the box, where it adds its value.
        game.Run("wait 8.5");
        GameObject drop = GameObject.Find("_Energy(Clone)");
        game.Run("tap _Energy(Clone)\nwait 1");
        Assert.Equal("Energy2", drop.animation.playing);
        Assert.Equal(energy, pd.m_Energy);
        game.Run("send _Energy(Clone) GetSunLight\nwait 1");
        Assert.True(drop == null);
        Assert.Equal(energy + GlobalData.gEnergyData[0].Value, pd.m_Energy);
        Assert.Equal(pd.m_Energy.ToString(), F_UpManager.getInstance().m_board.m_EnergyLabel.text);

        // The first two Flies of wave 1 carry 10 gold each, the one in row 2 a sugar too. Shot down (the fight's own
        // test follows the shots), their die clips end with AfterDead and the drops fall.
        game.Run("wait 10");
        GameObject[] flies = InRow(1).Concat(InRow(2)).ToArray();
        Assert.Equal(2, flies.Length);
        foreach (GameObject fly in flies) fly.GetComponent<Health>().DoDamage(FlyHP);
        game.Run("wait 3\nsend Fly(Clone) AfterDead\nwait 0.5\nsend Fly(Clone) AfterDead\nwait 0.5");
        Assert.Null(GameObject.Find("Fly(Clone)"));
        int money = pd.m_Money;
        game.Run("send Money(Clone) OpenCollider\ntap Money(Clone)\nwait 1\nsend Money(Clone) OpenCollider\ntap Money(Clone)\nwait 1");
        Assert.Null(GameObject.Find("Money(Clone)"));
        Assert.Equal(money + 20, pd.m_Money);
        Assert.Equal(pd.m_Money.ToString(), F_UpManager.getInstance().m_board.m_MoneyLabel.text);

        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        game.Run("send Sugar(Clone) OpenCollider\ntap Sugar(Clone)\nwait 1");
        Assert.Null(GameObject.Find("Sugar(Clone)"));
        Assert.True(SkillBarManager.getInstance().CheckHaveSugar());
    }

    [Fact]
    public void ClearingTheLastWaveWinsWithStarsAndRewards()
    {
        using GameSession game = Battle();
        // The level was entered from the map: its map id and the map's table of levels.
        BuildMapLevelDataConfigurations.getInstance().GetMapLevelDataConfigurations();
        ReadyIntoLevelManager.getInstance().m_CurrentID = 101;
        PlayerData pd = PlayerData.getInstance();
        int money = pd.m_Money, diamonds = pd.m_Diamond;

        // Each enemy that comes is shot down (the fight's test follows the shots); its die clip ends with AfterDead.
        WaveContorller waves = GameObject.Find("WaveManager").GetComponent<WaveContorller>();
        for (int i = 0; i < 90 && !GameData._Win; i++)
        {
            game.Run("wait 1");
            foreach (GameObject fly in Enumerable.Range(1, 5).SelectMany(InRow)) fly.GetComponent<Health>().DoDamage(FlyHP);
            foreach (GameObject dying in GameObject.FindGameObjectsWithTag("Enemy_No_Row")) dying.SendMessage("AfterDead");
            Assert.False(GameData._Win && waves.CurWaveID < waves.WaveCount - 1);
        }
        Assert.True(GameData._Win);
        Assert.All(waves.WaveOneFinished, Assert.True);

        // No enemy got through, no cart was bought: the two-star tier. The board shows after 5 s; a level won
        // for the first time records one star and pays its one-star reward; the next level opens.
        game.Run("wait 0.5");
        Assert.Equal(2, GameData._Stars);
        Assert.False(ResultManager.getInstance().m_Board.gameObject.activeSelf);
        game.Run("wait 5");
        ResultBoard board = ResultManager.getInstance().m_Board;
        Assert.True(board.m_WinBoard.activeInHierarchy);
        Assert.Equal(1, pd.m_CrossLevelDic[101]);
        Assert.Equal(0, pd.m_CrossLevelDic[102]);
        Assert.Equal(money + 200, pd.m_Money);
        Assert.Equal(diamonds + 5, pd.m_Diamond);
        Assert.Equal("100", board.m_itemNumLabel1.text);
        Assert.Equal(102, MapManager.getInstance().m_NextLevelID);
        Assert.True(MapManager.getInstance().m_WillOpenMapLevelIDList.Contains(102));
        Assert.Contains("102", PlayerPrefs.GetString("m_CrossLevelDic"));
    }

    [Fact]
    public void FourEnemiesThroughTheDoorLoseTheLevel()
    {
        using GameSession game = Battle();
        for (int row = 1; row <= 4; row++) Enemy(row, -2f);
        game.Run("wait 3.5");
        Assert.Equal(4, GameData.EnemyWinCount);
        Assert.Equal(0f, F_UpManager.getInstance().m_board.m_LifeBar.scale.x, 3);
        Assert.True(GameData._Lost);
        Assert.Empty(Enumerable.Range(1, 5).SelectMany(InRow));
        game.Run("wait 5.5");
        ResultBoard board = ResultManager.getInstance().m_Board;
        Assert.True(board.m_LoseBoard.activeInHierarchy);
        Assert.False(board.m_WinBoard.activeSelf);
    }

    [Fact]
    public void MagicSugarSendsAUnitIntoFrenzyUntilItsEffectEnds()
    {
        using GameSession game = Battle();
        PlantBase pot = Unit<PlantBase>("WaterPot", 1, 3, 2);
        Prefab("Prefabs/Energy/Energy").tag = "Energy";
        game.Run("wait 0.5\nsend WaterPot AfterPut");
        SkillBarManager.getInstance().AddSugar(); // a charge picked up (the drops' test follows a pick-up)

        // The sugar icon dragged onto the pot sends it into frenzy: the frenzy effect appears on it.
        game.Run("down F_BottonBoard/SkillBoard/moveicon\nup WaterPot\nrelease F_BottonBoard/SkillBoard/moveicon\nwait 0.5");
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        Assert.Equal(PlantBase.PLANT_STATE.CRAZY, pot.Plant_State);
        GameObject effect = GameObject.Find("CrazyEffects(Clone)");
        Assert.Equal("CrazyEffects_1", effect.animation.playing);

        // The effect's first clip ends with DoCrazy: the pot plays its frenzy clip, whose events make energy, for its
        // CrazyTime; then the effect plays its last clip, which ends with FinishCrazy.
        game.Run("send CrazyEffects(Clone) DoCrazy");
        Assert.Equal("WaterPot_crazy", pot.animation.playing);
        Assert.Equal("CrazyEffects_2", effect.animation.playing);
        game.Run("send WaterPot Crazying\nwait 1\nsend WaterPot Crazying\nwait 4.5");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Energy").Length);
        Assert.Equal(ARTOR_STATUS.CRAZY, pot.GetComponent<SpriteInfo>().Artor_Status);
        game.Run("wait 1");
        Assert.Equal("WaterPot_idle", pot.animation.playing);
        Assert.Equal("CrazyEffects_3", effect.animation.playing);
        game.Run("send CrazyEffects(Clone) FinishCrazy\nwait 0.5");
        Assert.True(effect == null);
        Assert.Equal(ARTOR_STATUS.IDLE, pot.GetComponent<SpriteInfo>().Artor_Status);
        Assert.Equal(PlantBase.PLANT_STATE.IDLE, pot.Plant_State);
    }

    [Fact]
    public void TheCartRunsDownItsRowKillingItsEnemies()
    {
        using GameSession game = Battle();
        GameObject cleaner = Prefab("Prefabs/Fighters/Cleaner");
        cleaner.AddComponent<Cart_Controller>();
        cleaner.AddComponent<BoxCollider>().isTrigger = true;
        cleaner.AddComponent<Animation>();
        GameObject.Find("CartManager").GetComponent<CartManager>().PlaceCleaner(1); // bought for row 1 (buying has its own test)
        GameObject cart = CartManager.Carts[0];
        game.Run("wait 0.5\nsend Cleaner(Clone) AfterPut");
        Assert.Equal("Cleaner_idle", cart.animation.playing);

        // The first Fly of row 1 that touches the cart starts it; it drives right and kills every Fly of its row.
        GameObject near = Enemy(1, -2.5f), far = Enemy(1, 3f), other = Enemy(2, 0f);
        game.Run("wait 1.5");
        Assert.True(cart.GetComponent<Cart_Controller>().AttackFlag);
        Assert.Equal("Cleaner_attack", cart.animation.playing);
        Assert.True(near.GetComponent<Health>().Dead);
        game.Run("wait 1.5");
        Assert.True(far.GetComponent<Health>().Dead);
        Assert.False(other.GetComponent<Health>().Dead);
        Assert.InRange(cart.transform.position.x, 0f, 10f);

        // Off the field its row has no cart any more.
        game.Run("wait 2");
        Assert.True(cart == null);
        Assert.Null(CartManager.Carts[0]);
        Assert.Equal(1, GameData._LoseCart);
    }
}
