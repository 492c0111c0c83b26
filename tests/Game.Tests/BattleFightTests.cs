using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle of the first level (scene 4): the waves, the fight, the drops, the cart, the end, and the guide's
/// battle steps. Unit and enemy prefabs are not here: the prefabs that the battle loads are set up as they would be
/// (SpriteInfo naming the controller, Health, Damage, the controller, a collider, the points they fire or pour from),
/// and the animation events of their clips are sent with `send`.
/// </summary>
public class BattleFightTests
{
    const int FlyHP = 100;
    const string Card = "click SeclectPlantBoard/m_FrontParentObj/Basefrontobj(Clone)\n";

    static PlayerData PD => PlayerData.getInstance();

    // A game started at the battle of the first level, with its prefabs as they would be: the level's enemy (Fly),
    // the magic water pot and the energy it pours, the burger shooter and its burger, the sugar drop.
    static GameSession Start()
    {
        GameSession game = new GameSession(4);
        Prefab<SpriteInfo>("Prefabs/Enemys/Fly").SpriteControllerName = "EnemyBase";
        Prefab<E_Fly_Controller>("Prefabs/Enemys/Fly").PlantCollider = null; // runtime state, empty in the prefab
        Prefab<BoxCollider>("Prefabs/Enemys/Fly");
        Unit<PlantBase>("Prefabs/Productors/WaterPot", "PlantBase", "ProductPoint");
        Unit<F_BurShooter_Controller>("Prefabs/Fighters/BurShooter", "FighterBase", "FirePoint");
        GameObject burger = Prefab<Transform>("Prefabs/Weapons/W_Burger").gameObject;
        burger.tag = "UseGravityWeapon";
        burger.layer = 11;
        burger.GetComponent<WeaponBase>().Target = null;
        burger.GetComponent<WeaponBase>().CrazyTarget = null;
        burger.GetComponent<BoxCollider>().isTrigger = true;
        Prefab<EnergyOneController>("Prefabs/Energy/Energy").tag = "Energy";
        Prefab<SugarScript>("Prefabs/Energy/Sugar").GetComponent<BoxCollider>().enabled = false;
        return game;
    }

    static T Prefab<T>(string path) where T : Component => ((GameObject)Resources.Load(path, typeof(GameObject))).GetComponent<T>();

    // A unit's prefab: its controller (which SpriteInfo.ID enables), SpriteInfo naming it, a collider, the point it
    // fires or pours from, and no frenzy effect yet.
    static void Unit<T>(string path, string controller, string point) where T : MonoBehaviour
    {
        Prefab<T>(path).enabled = false;
        Prefab<SpriteInfo>(path).SpriteControllerName = controller;
        Prefab<BoxCollider>(path).transform.FindChild(point);
        Prefab<CrazyController>(path).CrazyObj = null;
    }

    // A player past the guide picks the three free cards (pot, shooter, carrot) and begins; the war starts 3.5 s later.
    static GameSession Battle()
    {
        GameSession game = Start();
        PD.m_GuideID = 23;
        game.Run("wait 8\n" + Card + Card + Card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 3.5");
        Assert.True(GameData._StartWar);
        return game;
    }

    // The card in slot SLOT pressed, and the tile at ROW, COL tapped with it.
    static string Place(int slot, int row, int col) =>
        "down m_BaseSlot(Clone)#" + slot + "/Basefrontobj(Clone)/moveIcon\ntap GroundManager/Row" + row + "/Ground_Normal(Clone)#" + col + "\nwait 0.5\n";

    // An enemy of the level's prefab at x in a row, as a wave spawns it.
    static GameObject Enemy(int row, float x)
    {
        Vector3 anchor = GameObject.Find("EnemyManager").GetComponent<EnemyController>().RowManager[row - 1].transform.position;
        GameObject e = (GameObject)UnityEngine.Object.Instantiate(Prefab<Transform>("Prefabs/Enemys/Fly").gameObject, new Vector3(x, anchor.y, anchor.z), Quaternion.identity);
        e.tag = "EnemyRow_" + row;
        e.layer = 12;
        e.GetComponent<SpriteInfo>().Row = row;
        e.GetComponent<SpriteInfo>().ID = 1;
        return e;
    }

    static GameObject[] InRow(int row) => GameObject.FindGameObjectsWithTag("EnemyRow_" + row);

    // Runs the battle in half seconds until DONE holds (at most a minute).
    static void Until(GameSession game, System.Func<bool> done)
    {
        for (int i = 0; i < 120 && !done(); i++) game.Run("wait 0.5");
        Assert.True(done());
    }

    static bool Shown(int step) => GuideManger.getInstance().m_board.m_GuideObjList[step].activeSelf;

    static GameObject On(int row, int col) =>
        GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[row - 1].GetComponent<GroundRowController>().GroundRow[col - 1].GetComponent<GroundClipController>().PlantObj;

    [Fact]
    public void WavesComeOnTimeInTheirRowsAndTheUnitsFight()
    {
        using GameSession game = Battle();
        // The pot on row 2, col 9; the shooter on row 1, col 3; their put clips end.
        game.Run(Place(1, 2, 9) + Place(2, 1, 3) + "send BurShooter(Clone) F_BurShooter_AfterPut\nsend WaterPot(Clone) AfterPut");
        F_BurShooter_Controller shooter = GameObject.Find("BurShooter(Clone)").GetComponent<F_BurShooter_Controller>();
        PlantBase pot = GameObject.Find("WaterPot(Clone)").GetComponent<PlantBase>();

        // Wave 1 starts its groups 10 s after the war starts: one Fly in row 1 within its first 5 s.
        game.Run("wait 8.5");
        Assert.Empty(Enumerable.Range(1, 5).SelectMany(InRow));
        game.Run("wait 6");
        GameObject fly = Assert.Single(InRow(1));
        Assert.Empty(Enumerable.Range(2, 4).SelectMany(InRow));
        Assert.Equal(12, fly.layer);
        Assert.Equal(1f, fly.transform.position.y, 3);
        Assert.InRange(fly.transform.position.x, 4.5f, 6.99f);
        Assert.Equal("Fly_walk", fly.animation.playing);

        // The pot makes energy every 12 s: its product clip drops one (the pick-up is the drops' test).
        Assert.Equal(PlantBase.PLANT_STATE.PRODUCT, pot.Plant_State);
        game.Run("send WaterPot(Clone) DoProduct\nsend WaterPot(Clone) AfterProduct");
        Assert.NotNull(GameObject.Find("Energy(Clone)").GetComponent<EnergyOneController>());

        // The shooter attacks its row; its clip throws the burger at the Fly, which loses the burger's force.
        Assert.Equal(FighterBase.FIGHTER_STATE.FIGHT, shooter.Fighter_State);
        game.Run("send BurShooter(Clone) F_BurShooter_Fire\nwait 1\nsend BurShooter(Clone) F_BurShooter_AfterFire");
        Assert.Equal(FlyHP - 20, fly.GetComponent<Health>().HealthPoint);
        for (int i = 0; i < 4; i++) game.Run("wait 0.6\nsend BurShooter(Clone) F_BurShooter_Fire\nwait 1\nsend BurShooter(Clone) F_BurShooter_AfterFire");
        EnemyBase enemy = fly.GetComponent<EnemyBase>();
        Assert.Equal(EnemyBase.ENEMY_STATE.DIE01, enemy.Enemy_State);
        Assert.Equal("Fly_die", fly.animation.playing);
        Assert.Empty(InRow(1));
        game.Run("send Fly(Clone) AfterDead\nwait 0.5");
        Assert.True(fly == null);
        Assert.Equal(FlyHP, GameData._GameLevelMarks);
        Assert.NotNull(GameObject.Find("Money(Clone)"));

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
        PlayerData pd = PD;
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
        PlayerData pd = PD;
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
    public void TheCartRunsDownItsRowKillingItsEnemies()
    {
        using GameSession game = Battle();
        Prefab<Cart_Controller>("Prefabs/Fighters/Cleaner").GetComponent<BoxCollider>().isTrigger = true;
        PD.m_Diamond = StoreData.m_SpecialShopDataList[0].Diamons;
        game.Run("wait 1.5\nclick F_GroudBoard/CleanBoard/Clean1\nwait 0.5\nsend Cleaner(Clone) AfterPut"); // the end of Cleaner_put
        GameObject cart = CartManager.Carts[0];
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

    [Fact]
    public void TheGuideTakesANewPlayerThroughTheFirstBattle()
    {
        using GameSession game = Start();
        // The selection opens with prompt 0 over a paused battle. Prompts 0 to 3 pick the three free cards and begin;
        // prompt 4 comes 3.5 s later.
        game.Run("wait 8");
        Assert.True(Shown(0));
        Assert.True(GameData._PlayerPause);
        game.Run("click GuideBoard/Guide0\nclick GuideBoard/Guide1\nclick GuideBoard/Guide2\nclick GuideBoard/Guide3\nwait 4");
        Assert.Equal(GameUiState.GameUiState_FIGHTE, UIManager.getInstance().m_CurrentUiState);
        Assert.True(Shown(4));

        // Prompt 4 presses the pot's card; with the finger lifted on row 1, col 1, prompt 5 puts it there.
        game.Run("click GuideBoard/Guide4\nup GroundManager/Row1/Ground_Normal(Clone)#1\nclick GuideBoard/Guide5");
        Assert.Equal("WaterPot(Clone)", On(1, 1).name);
        Assert.Equal(6, PD.m_GuideID);
        Assert.False(GameData._PlayerPause);

        // 8.5 s later prompt 6 points at the magic water from the sky; touched, it moves the guide on, and once
        // taken (the end of its Energy2 clip) the energy for the next card shows prompt 7.
        game.Run("wait 8.5");
        Assert.True(Shown(6));
        game.Run("tap _Energy(Clone)\nclick GuideBoard/Guide6\nsend _Energy(Clone) GetSunLight\nwait 1");
        Assert.True(Shown(7));

        // Prompts 7 and 8 put the shooter on row 2, col 2; prompt 9 waits for the carrot's energy (the next water).
        game.Run("click GuideBoard/Guide7\nup GroundManager/Row2/Ground_Normal(Clone)#2\nclick GuideBoard/Guide8");
        Assert.Equal("BurShooter(Clone)", On(2, 2).name);
        Assert.Equal(9, PD.m_GuideID);
        Until(game, () => GameObject.Find("_Energy(Clone)") != null);
        Assert.False(Shown(9));
        game.Run("tap _Energy(Clone)\nsend _Energy(Clone) GetSunLight\nwait 1");
        Assert.True(Shown(9));
        game.Run("click GuideBoard/Guide9\nup GroundManager/Row1/Ground_Normal(Clone)#5\nclick GuideBoard/Guide10");
        Assert.Equal("Carrot(Clone)", On(1, 5).name);
        Assert.Equal(11, PD.m_GuideID);

        // Prompt 11 comes with the first sugar, which wave 1's first Fly of row 2 carries; the shooter brings it down
        // (its shots are the fight's test) and its die clip ends with AfterDead.
        Until(game, () => InRow(2).Length > 0);
        InRow(2)[0].GetComponent<Health>().DoDamage(FlyHP);
        game.Run("wait 3\nsend Fly(Clone)#2 AfterDead\nwait 0.5");
        Assert.True(Shown(11));
        Assert.True(GameData._PlayerPause);
        // The sugar taken shows prompt 12, then 13; prompt 13 ends the guide's battle part: the shooter on row 2,
        // col 2 goes into frenzy with the sugar.
        game.Run("send Sugar(Clone) OpenCollider\ntap Sugar(Clone)\nwait 1");
        Assert.True(Shown(12));
        game.Run("click GuideBoard/Guide12\nclick GuideBoard/Guide13\nwait 0.5");
        Assert.Equal(14, PD.m_GuideID);
        Assert.False(GameData._PlayerPause);
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        F_BurShooter_Controller shooter = On(2, 2).GetComponent<F_BurShooter_Controller>();
        Assert.Equal(FighterBase.FIGHTER_STATE.CRAZY, shooter.Fighter_State);

        // The frenzy effect's clips: the first ends with DoCrazy (the shooter's frenzy clip for its CrazyTime), the
        // last with FinishCrazy, which ends the frenzy and the training.
        GameObject effect = GameObject.Find("CrazyEffects(Clone)");
        game.Run("send CrazyEffects(Clone) DoCrazy");
        Assert.Equal("BurShooter_crazy", shooter.animation.playing);
        game.Run("wait 5.5");
        Assert.Equal("CrazyEffects_3", effect.animation.playing);
        game.Run("send CrazyEffects(Clone) FinishCrazy\nwait 0.5");
        Assert.True(effect == null);
        Assert.Equal(ARTOR_STATUS.IDLE, shooter.GetComponent<SpriteInfo>().Artor_Status);
        Assert.NotEqual(FighterBase.FIGHTER_STATE.CRAZY, shooter.Fighter_State);
        Assert.False(GameData._Trainning);
    }

    [Fact]
    public void TheGuideTakesThePlayerThroughTheShopTheStrengthenAndTheNextLevel()
    {
        using GameSession game = new GameSession(3);
        // The saved game after the guide's first battle: step 14, level 101 won with one star (200 gold, 5 diamonds).
        PD.m_GuideID = 14;
        PD.m_Money = 200;
        PD.m_Diamond = 5;
        PD.m_CrossLevelDic[101] = 1;
        PD.m_CrossLevelDic[102] = 0;
        PD.SaveData();
        PD.SaveGuide();
        game.Run("scene 3\nwait 1");
        Assert.True(Shown(0)); // the map's prompts 14 to 21 are the list's first eight

        // Prompt 14 opens the shop, 15 buys the role shop's first unit (the ice cube, open once level 101 is crossed),
        // 16 closes the shop, 17 opens the strengthen board, 18 picks its first item (the card slots), 19 learns it.
        game.Run("click GuideBoard/Guide14\nclick GuideBoard/Guide15");
        Assert.True(ShopManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Contains(13, PD.m_PlantItemList);
        Assert.Equal(100, PD.m_Money);
        game.Run("click GuideBoard/Guide16\nclick GuideBoard/Guide17\nclick GuideBoard/Guide18\nclick GuideBoard/Guide19");
        Assert.False(ShopManager.getInstance().m_board.gameObject.activeSelf);
        Assert.False(StrengthenManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(1, PD.GetStrengthLevel(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT));
        Assert.Equal(0, PD.m_Money);
        Assert.Equal(20, PlayerPrefs.GetInt("m_GuideID"));

        // Prompt 20 opens level 102's board; 21 starts the level.
        game.Run("click GuideBoard/Guide20");
        Assert.True(ReadyIntoLevelManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(102, ReadyIntoLevelManager.getInstance().m_CurrentID);
        game.Run("click GuideBoard/Guide21\nwait 8");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Level_102", BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        Assert.Equal(22, PlayerPrefs.GetInt("m_GuideID"));

        // Four cards for the four slots, Begin; 18 s later prompt 22 fires the bomb for the player's 5 diamonds, and the
        // guide is done.
        game.Run(Card + Card + Card + Card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 18.5");
        Assert.True(Shown(14));
        game.Run("click GuideBoard/Guide22\nwait 2.1");
        Assert.True(GameData.AllBoomFlag);
        Assert.Equal(0, PD.m_Diamond);
        Assert.True(PlayerPrefs.GetInt("m_GuideID") >= 23);
        Assert.False(GameData._PlayerPause);
    }
}
