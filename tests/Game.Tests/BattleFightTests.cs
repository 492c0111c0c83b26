using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle of the first level (scene 4) playing by itself on the program's prefabs and clips: the waves, the
/// fight, the drops, the cart, the end, and the guide's battle steps; the bought fighters, and the enemies of the
/// levels after it. The player only picks, places and taps.
/// </summary>
public class BattleFightTests
{
    const int FlyHP = 100;
    const string Card = "click SeclectPlantBoard/m_FrontParentObj/Basefrontobj(Clone)\n";

    static PlayerData PD => PlayerData.getInstance();

    // A player past the guide picks the three free cards (pot, shooter, carrot) and begins; the war starts 3.5 s later.
    static GameSession Battle()
    {
        GameSession game = new GameSession(4);
        PD.m_GuideID = 23;
        game.Run("wait 16\n" + Card + Card + Card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 3.5");
        Assert.True(GameData._StartWar);
        return game;
    }

    // The card in slot SLOT touched, and the tile at ROW, COL tapped.
    static string Place(int slot, int row, int col) =>
        "click m_BaseSlot(Clone)#" + slot + "/Basefrontobj(Clone)/moveIcon\ntap GroundManager/Row" + row + "/Ground_Normal(Clone)#" + col + "\nwait 0.5\n";

    static GameObject[] InRow(int row) => GameObject.FindGameObjectsWithTag("EnemyRow_" + row);

    // Runs the battle in half seconds until DONE holds (at most two minutes), picking up the drops when PICK.
    static void Until(GameSession game, System.Func<bool> done, bool pick = false)
    {
        for (int i = 0; i < 240 && !done(); i++) game.Run("wait 0.5" + (pick ? "\ntap _Energy(Clone)\ntap Energy(Clone)" : ""));
        Assert.True(done());
    }

    // A saved game past the guide that crossed the levels CROSSED goes from the map into LEVEL (after a click on
    // SCENE when it is not in the first region) with the three free cards; the war starts 3.5 s after Begin.
    static GameSession FromMap(Dictionary<int, int> crossed, int level, string scene = null)
    {
        GameSession game = new GameSession(3);
        PD.m_GuideID = 23;
        PD.m_CrossLevelDic = crossed;
        PD.SaveData();
        PD.SaveGuide();
        game.Run("scene 3\nwait 1\n" + (scene == null ? "" : "click " + scene + "\n") + "click Level" + level
            + "\nclick ReadyIntoLevelBoard/BeginButton\nwait 16.5\n" + Card + Card + Card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 3.5");
        Assert.Equal("Level_" + level, BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        return game;
    }

    // The first enemy with the controller T in the rows FROM to TO, or null.
    static T Enemy<T>(int from = 1, int to = 5) where T : EnemyBase =>
        Enumerable.Range(from, to - from + 1).SelectMany(InRow).Select(e => e.GetComponent<T>()).FirstOrDefault(e => e != null);

    static bool Shown(int step) => GuideManger.getInstance().m_board.m_GuideObjList[step].activeSelf;

    static GameObject On(int row, int col) =>
        GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[row - 1].GetComponent<GroundRowController>().GroundRow[col - 1].GetComponent<GroundClipController>().PlantObj;

    [Fact]
    public void WavesComeOnTimeInTheirRowsAndTheUnitsFight()
    {
        using GameSession game = Battle();
        // The pot on row 2, col 9; the shooter on row 1, col 3; their put clips end and they idle.
        game.Run(Place(1, 2, 9) + Place(2, 1, 3));
        F_BurShooter_Controller shooter = On(1, 3).GetComponent<F_BurShooter_Controller>();
        PlantBase pot = On(2, 9).GetComponent<PlantBase>();
        Assert.Equal(FighterBase.FIGHTER_STATE.IDLE, shooter.Fighter_State);
        Assert.Equal(PlantBase.PLANT_STATE.IDLE, pot.Plant_State);

        // Wave 1 begins a second into the war and starts its groups 10 s later: one Fly in row 1 within their first 5 s,
        // walking in.
        game.Run("wait 8.5");
        Assert.Empty(Enumerable.Range(1, 5).SelectMany(InRow));
        game.Run("wait 6.5");
        GameObject fly = Assert.Single(InRow(1));
        Assert.Empty(Enumerable.Range(2, 4).SelectMany(InRow));
        Assert.Equal(12, fly.layer);
        Assert.Equal(1f, fly.transform.position.y, 3);
        Assert.Equal("Fly_walk", fly.animation.playing);
        float x = fly.transform.position.x;
        game.Run("wait 1");
        Assert.True(fly.transform.position.x < x);

        // The pot has made its energy (every 12 s, one drop in its product clip).
        Assert.NotNull(GameObject.Find("Energy(Clone)").GetComponent<EnergyOneController>());

        // The shooter shoots burgers at the Fly; each takes the burger's force.
        Health life = fly.GetComponent<Health>();
        int hp = life.HealthPoint;
        Until(game, () => life.HealthPoint < hp);
        Assert.Equal(hp - 20, life.HealthPoint);

        // Row 2's first Fly walks into the pot and bites it each second.
        Until(game, () => pot.health.HealthPoint < 300);
        EnemyBase biter = Assert.Single(InRow(2)).GetComponent<EnemyBase>();
        Assert.Equal(EnemyBase.ENEMY_STATE.EAT, biter.Enemy_State);
        Assert.Same(pot.gameObject, biter.PlantCollider);
        hp = pot.health.HealthPoint;
        game.Run("wait 2");
        Assert.Equal(hp - 20, pot.health.HealthPoint);

        // Shot down, the Fly's die clip ends and it is removed, leaving its gold and its score.
        Until(game, () => life.Dead);
        Assert.Empty(InRow(1));
        game.Run("wait 1");
        Assert.True(fly == null);
        Assert.Equal(FlyHP, GameData._GameLevelMarks);
        Assert.NotNull(GameObject.Find("Money(Clone)"));
    }

    [Fact]
    public void AnEnemyBitesAUnitUntilItDiesAndFreesItsTile()
    {
        using GameSession game = Battle();
        // The pot alone in row 1: the Fly of wave 1 eats it, bite by bite, and walks on.
        game.Run(Place(1, 1, 5));
        GameObject pot = On(1, 5);
        Until(game, () => pot == null);
        Assert.Null(On(1, 5));
        GameObject fly = Assert.Single(InRow(1));
        Assert.Equal(EnemyBase.ENEMY_STATE.WALK, fly.GetComponent<EnemyBase>().Enemy_State);
        Assert.Equal(1, GameData._GameLostMarks);
    }

    [Fact]
    public void SkyEnergyGoldAndSugarFlyToTheirBoxesOncePicked()
    {
        using GameSession game = Battle();
        PlayerData pd = PD;

        // Magic water falls from the sky 8 s into the war. A touch plays its "Energy2" clip, which sends it to the box,
        // where it adds its value.
        game.Run(Place(2, 1, 2) + Place(1, 3, 1) + "wait 7.5");
        int energy = pd.m_Energy;
        GameObject drop = GameObject.Find("_Energy(Clone)");
        game.Run("tap _Energy(Clone)\nwait 0.2");
        Assert.Equal("Energy2", drop.animation.playing);
        Assert.Equal(energy, pd.m_Energy);
        game.Run("wait 2");
        Assert.True(drop == null);
        Assert.Equal(energy + GlobalData.gEnergyData[0].Value, pd.m_Energy);
        Assert.Equal(pd.m_Energy.ToString(), F_UpManager.getInstance().m_board.m_EnergyLabel.text);

        // Wave 1's Fly of row 1 carries 10 gold; shot down, it drops it. The gold can be picked once it has appeared.
        int money = pd.m_Money;
        Until(game, () => GameObject.Find("Money(Clone)") != null, pick: true);
        GameObject gold = GameObject.Find("Money(Clone)");
        Assert.Contains("button disabled", game.Run("tap Money(Clone)"));
        game.Run("wait 0.5\ntap Money(Clone)\nwait 1");
        Assert.True(gold == null);
        Assert.Equal(money + 10, pd.m_Money);
        Assert.Equal(pd.m_Money.ToString(), F_UpManager.getInstance().m_board.m_MoneyLabel.text);

        // The Flies of row 2 carry sugar: a shooter there brings them down, and the sugar goes to the skill bar.
        Until(game, () => pd.m_Energy >= 100, pick: true);
        game.Run(Place(2, 2, 2));
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        Until(game, () => GameObject.Find("Sugar(Clone)") != null, pick: true);
        game.Run("wait 0.5\ntap Sugar(Clone)\nwait 1");
        Assert.True(SkillBarManager.getInstance().CheckHaveSugar());
    }

    [Fact]
    public void ShootersWhereTheWavesComeWinTheLevelWithStarsAndRewards()
    {
        using GameSession game = Battle();
        int money = PD.m_Money, diamonds = PD.m_Diamond;
        // The pot first, a shooter in row 1, then a shooter in each other row as the energy comes; the drops picked up.
        game.Run(Place(1, 3, 1) + Place(2, 1, 2));
        WaveContorller waves = GameObject.Find("WaveManager").GetComponent<WaveContorller>();
        for (int i = 0; i < 120 && !GameData._Win; i++)
        {
            game.Run("wait 1\ntap _Energy(Clone)\ntap Energy(Clone)");
            int row = Enumerable.Range(2, 4).FirstOrDefault(r => On(r, 2) == null);
            if (row > 0 && PD.m_Energy >= 100) game.Run(Place(2, row, 2));
            Assert.False(GameData._Win && waves.CurWaveID < waves.WaveCount - 1);
        }
        Assert.True(GameData._Win);
        Assert.All(waves.WaveOneFinished, Assert.True);
        Assert.False(GameData._Lost);

        // No cart was bought: the two-star tier when no enemy got through. The board shows after 5 s; a level won for
        // the first time records one star and pays its one-star reward; the next level opens.
        game.Run("wait 0.5");
        Assert.Equal(GameData.EnemyWinCount == 0 ? 2 : 1, GameData._Stars);
        Assert.False(ResultManager.getInstance().m_Board.gameObject.activeSelf);
        game.Run("wait 5");
        ResultBoard board = ResultManager.getInstance().m_Board;
        Assert.True(board.m_WinBoard.activeInHierarchy);
        Assert.Equal(1, PD.m_CrossLevelDic[101]);
        Assert.Equal(0, PD.m_CrossLevelDic[102]);
        Assert.Equal(money + 200, PD.m_Money);
        Assert.Equal(diamonds + 5, PD.m_Diamond);
        Assert.Equal("100", board.m_itemNumLabel1.text);
        Assert.Equal(102, MapManager.getInstance().m_NextLevelID);
        Assert.Contains("102", PlayerPrefs.GetString("m_CrossLevelDic"));
    }

    [Fact]
    public void WithNoUnitsTheFliesWalkThroughTheDoorAndTheLevelIsLost()
    {
        using GameSession game = Battle();
        Until(game, () => GameData._Lost);
        Assert.Equal(4, GameData.EnemyWinCount);
        Assert.Equal(0f, F_UpManager.getInstance().m_board.m_LifeBar.scale.x, 3);
        game.Run("wait 5.5");
        ResultBoard board = ResultManager.getInstance().m_Board;
        Assert.True(board.m_LoseBoard.activeInHierarchy);
        Assert.False(board.m_WinBoard.activeSelf);
    }

    [Fact]
    public void TheCartRunsDownItsRowKillingItsEnemies()
    {
        using GameSession game = Battle();
        // A cleaner for row 2, and the pot in row 1, col 1; the cleaner's put clip ends and it waits.
        PD.m_Diamond = StoreData.m_SpecialShopDataList[0].Diamons;
        game.Run(Place(1, 1, 1) + "wait 1\nclick F_GroudBoard/CleanBoard/Clean2\nwait 1");
        GameObject cart = CartManager.Carts[1];
        Assert.Equal("Cleaner_idle", cart.animation.playing);

        // Row 2's first Fly reaches it: it drives right and kills both Flies of its row, not row 1's, which is eating
        // the pot as the cart passes it.
        Until(game, () => cart.GetComponent<Cart_Controller>().AttackFlag);
        Assert.Equal("Cleaner_attack", cart.animation.playing);
        GameObject[] flies = InRow(2).Concat(GameObject.FindGameObjectsWithTag("Enemy_No_Row")).ToArray();
        GameObject other = Assert.Single(InRow(1));
        game.Run("wait 2");
        Assert.Equal(2, flies.Length);
        Assert.All(flies, f => Assert.True(f == null || f.GetComponent<Health>().Dead));
        Assert.False(other.GetComponent<Health>().Dead);

        // Off the field its row has no cart any more.
        Until(game, () => cart == null);
        Assert.Null(CartManager.Carts[1]);
        Assert.Equal(1, GameData._LoseCart);
    }

    [Fact]
    public void BoughtFightersWaitTheirFireRateAndTheirFrenzyGoesToTheRowsEnd()
    {
        // A player with a fourth card slot who owns the fried egg, the soda, the chips shooter and the grater takes them
        // (the highest card first, so the others keep their places), with the energy of a longer battle.
        using GameSession game = new GameSession(4);
        PD.m_GuideID = 23;
        PD.m_AddCardSlotLevel = 1;
        PD.m_Diamond = 2 * StoreData.m_SpecialShopDataList[1].Diamons;
        PD.m_PlantItemList.AddRange(new[] { 15, 16, 19, 22 });
        string pick = Card.TrimEnd() + "#";
        game.Run("wait 16\n" + pick + "13\n" + pick + "10\n" + pick + "7\n" + pick + "6\n"
            + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 3.5");
        PD.m_Energy = 1000;
        game.Run(Place(4, 1, 2) + Place(3, 2, 5) + Place(1, 3, 3));
        float eggRate = On(1, 2).GetComponent<FighterBase>().FireRate, sodaRate = On(2, 5).GetComponent<FighterBase>().FireRate;

        // The egg on row 1 and the soda on row 2 shoot halfway through an attack and attack again FireRate after the
        // shot: three eggs at row 1's Fly, three bubbles along row 2 once the Flies come near.
        List<float> eggs = new List<float>(), bubbles = new List<float>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        for (int i = 0; i < 900 && (eggs.Count < 3 || bubbles.Count < 3); i++)
        {
            game.Run("wait 0.1");
            IEnumerable<GameObject> weapons = GameObject.FindGameObjectsWithTag("UseGravityWeapon").Concat(GameObject.FindGameObjectsWithTag("NormalWeapon"));
            foreach (GameObject w in weapons.Where(seen.Add))
            {
                if (w.name == "W_Egg(Clone)") eggs.Add(Time.time);
                if (w.name == "W_Bubble(Clone)" && w.GetComponent<WeaponInfo>().Row == 2) bubbles.Add(Time.time);
            }
        }
        Assert.True(eggs.Count >= 3 && bubbles.Count >= 3);
        Assert.All(eggs.Zip(eggs.Skip(1), (a, b) => b - a), gap => Assert.True(gap > eggRate + 0.5f));
        Assert.All(bubbles.Zip(bubbles.Skip(1), (a, b) => b - a), gap => Assert.True(gap > sodaRate + 0.5f));

        // The grater on row 3, col 3, in frenzy from a bought sugar: its blades come on every other tile of its row, up
        // to the tenth.
        const string Sugar = "click F_BottonBoard/SkillBoard/m_SkillAddButton\ndown F_BottonBoard/SkillBoard/moveicon\nup {0}\n"
            + "release F_BottonBoard/SkillBoard/moveicon";
        game.Run(string.Format(Sugar, "Reibe(Clone)"));
        HashSet<double> blades = new HashSet<double>();
        for (int i = 0; i < 30; i++)
        {
            game.Run("wait 0.05");
            foreach (GameObject w in GameObject.FindGameObjectsWithTag("NormalWeapon").Where(w => w.name == "W_ReibeCrazy(Clone)"))
                blades.Add(System.Math.Round(w.transform.position.x + 0.1f, 2));
        }
        GameObject[] row3 = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[2].GetComponent<GroundRowController>().GroundRow;
        Assert.Equal(row3.Where((tile, col) => col != 2).Select(tile => System.Math.Round(tile.transform.position.x, 2)),
            blades.OrderBy(x => x));

        // The chips shooter on row 2, col 1, in frenzy once a Fly walks in row 2: its chips, sent at random speeds,
        // stop where they hit.
        Until(game, () => InRow(2).Length > 0);
        game.Run(Place(2, 2, 1) + "wait 0.5\n" + string.Format(Sugar, "M_Shooter(Clone)"));
        Dictionary<GameObject, float> hits = new Dictionary<GameObject, float>();
        int held = 0;
        for (int i = 0; i < 60; i++)
        {
            game.Run("wait 0.05");
            foreach (GameObject chip in GameObject.FindGameObjectsWithTag("NormalWeapon")
                .Where(w => w.name == "W_Chips(Clone)" && w.animation.playing == "W_Chips_02"))
            {
                if (hits.TryGetValue(chip, out float x)) { Assert.Equal(x, chip.transform.position.x); held++; }
                hits[chip] = chip.transform.position.x;
            }
        }
        Assert.True(held > 0);
    }

    [Fact]
    public void ZerglingsLeapOverTheFirstTilesOfTheirRowThenWalk()
    {
        // Level 201, the first of the second region, sends zerglings in wave 1.
        using GameSession game = FromMap(new Dictionary<int, int> { { 101, 3 }, { 102, 1 }, { 103, 1 }, { 201, 0 } }, 201, "IntoSenceTwo");

        // The first comes at its row's height and leaps up over the tiles, then lands and walks.
        for (int i = 0; i < 600 && Enemy<E_Zergling_Controller>() == null; i++) game.Run("wait 0.1");
        E_Zergling_Controller z = Enemy<E_Zergling_Controller>();
        float row = GameObject.Find("EnemyManager").GetComponent<EnemyController>().RowManager[z.GetComponent<SpriteInfo>().Row - 1].transform.position.y;
        float top = row;
        for (int i = 0; i < 30; i++)
        {
            game.Run("wait 0.05");
            top = System.Math.Max(top, z.transform.position.y);
        }
        Assert.True(top > row + 0.5f);
        Assert.Equal(EnemyBase.ENEMY_STATE.WALK, z.Enemy_State);
        Assert.True(z.collider.enabled);
    }

    [Fact]
    public void SnailsComeBackForTheMagicWaterAndDungBeetlesRollIntoTheRowsOnBothSides()
    {
        // Level 104, the side level of 101, sends snails, then dung beetles; its beetles are sent into row 3 here.
        using GameSession game = FromMap(new Dictionary<int, int> { { 101, 3 }, { 104, 0 } }, 104);
        WaveOneController wave1 = GameObject.Find("WaveManager").GetComponent<WaveContorller>().Waves[1].GetComponent<WaveOneController>();
        Until(game, () => wave1.WaveEnemys != null);
        foreach (WaveEnemyController group in wave1.WaveEnemys.Select(e => e.GetComponent<WaveEnemyController>()))
            if (group.EnemyID == 6) group.CreateRow = 3;

        // The carrot at the end of the first snail's row holds it: it eats on through its next grab window.
        Until(game, () => Enemy<E_Snail_Controller>() != null);
        E_Snail_Controller snail = Enemy<E_Snail_Controller>();
        int row = snail.GetComponent<SpriteInfo>().Row;
        GameObject[] tiles = GameObject.Find("GroundManager/Row" + row).GetComponent<GroundRowController>().GroundRow;
        game.Run(Place(3, row, tiles.Take(9).Count(t => t.name == "Ground_Normal(Clone)")));   // column 9, among the row's normal tiles
        GameObject carrot = On(row, 9);
        Until(game, () => snail.Enemy_State == EnemyBase.ENEMY_STATE.EAT);
        game.Run("wait 15");
        Assert.Equal(EnemyBase.ENEMY_STATE.EAT, snail.Enemy_State);
        Assert.Same(carrot, snail.PlantCollider);

        // The carrot shovelled away, the snail walks on and, at its next window, comes for the magic water.
        game.Run("down F_BottonBoard/ShovelBoard/moveicon\nup Carrot(Clone)\nrelease F_BottonBoard/ShovelBoard/moveicon");
        Until(game, () => snail.Enemy_State == EnemyBase.ENEMY_STATE.GETSUNLIGHT);

        // A dung beetle in a middle row rolls the balls of its volley into its own row and the rows on both sides.
        E_DungBeetle_Controller beetle = null;
        HashSet<int> rolled = new HashSet<int>();
        HashSet<int> Beside() => new HashSet<int> { beetle.Row - 1, beetle.Row, beetle.Row + 1 };
        for (int i = 0; i < 1200 && (beetle == null || !rolled.IsSupersetOf(Beside())); i++)
        {
            game.Run("wait 0.1");
            beetle ??= Enemy<E_DungBeetle_Controller>(2, 4);
            rolled.UnionWith(Enumerable.Range(1, 5).Where(r => InRow(r).Any(e => e.name == "DungBall(Clone)")));
        }
        Assert.NotNull(beetle);
        Assert.Superset(Beside(), rolled);
    }

    [Fact]
    public void TheGuideTakesANewPlayerThroughTheFirstBattle()
    {
        using GameSession game = new GameSession(4);
        // The selection opens with prompt 0 over a paused battle. Prompts 0 to 3 pick the three free cards and begin;
        // prompt 4 comes 3.5 s later.
        game.Run("wait 16");
        Assert.True(Shown(0));
        Assert.True(GameData._PlayerPause);
        game.Run("click GuideBoard/Guide0\nclick GuideBoard/Guide1\nclick GuideBoard/Guide2\nclick GuideBoard/Guide3\nwait 4");
        Assert.Equal(GameUiState.GameUiState_FIGHTE, UIManager.getInstance().m_CurrentUiState);
        Assert.True(Shown(4));

        // Prompt 4 presses the pot's card; with the finger over row 1, col 1, prompt 5 puts it there.
        game.Run("click GuideBoard/Guide4\nhover GroundManager/Row1/Ground_Normal(Clone)#1\nup AllGround\nclick GuideBoard/Guide5");
        Assert.Equal("WaterPot(Clone)", On(1, 1).name);
        Assert.Equal(6, PD.m_GuideID);
        Assert.False(GameData._PlayerPause);

        // 8.5 s later prompt 6 points at the magic water from the sky; touched, it moves the guide on, and once taken
        // the energy for the next card shows prompt 7.
        game.Run("wait 8.5");
        Assert.True(Shown(6));
        game.Run("tap _Energy(Clone)\nclick GuideBoard/Guide6\nwait 2");
        Assert.True(Shown(7));

        // Prompts 7 and 8 put the shooter on row 2, col 2; prompt 9 waits for the carrot's energy (the next water).
        game.Run("click GuideBoard/Guide7\nhover GroundManager/Row2/Ground_Normal(Clone)#2\nup AllGround\nclick GuideBoard/Guide8");
        Assert.Equal("BurShooter(Clone)", On(2, 2).name);
        Assert.Equal(9, PD.m_GuideID);
        Until(game, () => GameObject.Find("_Energy(Clone)") != null);
        Assert.False(Shown(9));
        string printed = game.Run("tap _Energy(Clone)\nwait 2");
        Assert.True(Shown(9));
        Assert.Single(printed.Split('\n'), line => line == "9");   // shown once, not again on every frame
        game.Run("click GuideBoard/Guide9\nhover GroundManager/Row1/Ground_Normal(Clone)#5\nup AllGround\nclick GuideBoard/Guide10");
        Assert.Equal("Carrot(Clone)", On(1, 5).name);
        Assert.Equal(11, PD.m_GuideID);

        // Prompt 11 comes with the first sugar, which wave 1's first Fly of row 2 carries; the shooter brings it down.
        Until(game, () => Shown(11));
        Assert.True(GameData._PlayerPause);
        // The sugar taken shows prompt 12, then 13; prompt 13 ends the guide's battle part: the shooter on row 2,
        // col 2 goes into frenzy with the sugar.
        game.Run("wait 0.5\ntap Sugar(Clone)\nwait 1");
        Assert.True(Shown(12));
        game.Run("click GuideBoard/Guide12\nclick GuideBoard/Guide13\nwait 0.2");
        Assert.Equal(14, PD.m_GuideID);
        Assert.False(GameData._PlayerPause);
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        F_BurShooter_Controller shooter = On(2, 2).GetComponent<F_BurShooter_Controller>();
        Assert.Equal(FighterBase.FIGHTER_STATE.CRAZY, shooter.Fighter_State);

        // The frenzy effect's first clip starts the shooter's frenzy clip for its CrazyTime; the effect's last clip
        // ends the frenzy and the training.
        GameObject effect = GameObject.Find("CrazyEffects(Clone)");
        game.Run("wait 1");
        Assert.StartsWith("BurShooter_crazy", shooter.animation.playing);
        game.Run("wait " + shooter.CrazyTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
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
        game.Run("click GuideBoard/Guide21\nwait 16");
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
