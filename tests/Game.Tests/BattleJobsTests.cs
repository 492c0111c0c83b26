using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle jobs a player does in scene 4, from the plant selection to the special skills, driven by the typed
/// commands that the player's touches stand for. The player is a saved game past the guide.
/// </summary>
public class BattleJobsTests
{
    const string Card = "click m_FrontParentObj/Basefrontobj(Clone)";      // a card on the selection board
    const string Begin = "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton";
    const string Slot = "m_BaseSlot(Clone)#{0}/Basefrontobj(Clone)";       // the card in the Nth card slot
    const string Tile = "GroundManager/Row{0}/Ground_Normal(Clone)#{1}";   // the ground tile at row, column

    static PlayerData PD => PlayerData.getInstance();
    static string Wait(float seconds) => "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);

    // A saved game past the guide with DIAMONDS diamonds, in the battle of the first level; the opening pans over
    // the enemies for 15.7 s, then the selection board opens.
    static GameSession Battle(int diamonds = 0)
    {
        GameSession game = new GameSession(4);
        Save(diamonds);
        game.Run("wait 16");
        return game;
    }

    static void Save(int diamonds)
    {
        PD.m_GuideID = 99;
        PD.m_Diamond = diamonds;
        PD.SaveData();
        PD.SaveGuide();
    }

    // The three free cards (magic water pot, burger shooter, carrot wall) into the three slots, Begin; the war
    // starts 3.5 s later.
    static void War(GameSession game) => game.Run(Card + "\n" + Card + "\n" + Card + "\n" + Begin + "\nwait 4");

    // Presses the card in slot N and taps the tile at ROW, COL with it.
    static string Place(int slot, int row, int col) =>
        "down " + string.Format(Slot, slot) + "/moveIcon\ntap " + string.Format(Tile, row, col);

    static SeclectPlantItem SlotCard(int slot) =>
        F_LeftManager.getInstance().m_board.m_LeftGameObjList[slot - 1].transform.FindChild("Basefrontobj(Clone)").GetComponent<SeclectPlantItem>();

    static GroundClipController TileAt(int row, int col) =>
        GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[row - 1].GetComponent<GroundRowController>().GroundRow[col - 1].GetComponent<GroundClipController>();

    [Fact]
    public void PlayerPicksAndUnpicksCardsForTheSlots()
    {
        using GameSession game = Battle();
        Assert.Equal(GameUiState.GameUiState_SECLECT, UIManager.getInstance().m_CurrentUiState);
        SeclectPlantBoard board = SeclectPlantManager.getInstance().m_board;
        Transform[] slots = F_LeftManager.getInstance().m_board.m_LeftGameObjList.Select(s => s.transform).ToArray();
        Assert.Equal((int)PD.GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT), slots.Length);
        Transform[] cards = board.m_itemObjList.Select(c => c.transform).ToArray();  // pot, shooter, carrot, ice cube...
        BoxCollider begin = board.m_BeginButton.GetComponent<BoxCollider>();

        // The shooter, the pot, then the ice cube, which the player does not own: its details show, it stays.
        game.Run(Card + "#2\n" + Card + "#1\n" + Card + "#2");
        Assert.Same(slots[0], cards[1].parent);
        Assert.Same(slots[1], cards[0].parent);
        Assert.Same(board.m_FrontParentObj.transform, cards[3].parent);
        Assert.Equal(cards[3].GetComponent<SeclectPlantItem>().m_data.m_Name, board.m_selectPlantName.text);
        Assert.False(begin.enabled);
        Assert.Contains("button disabled", game.Run(Begin));

        game.Run(Card + "#1");  // the carrot fills the last slot: the battle can begin
        Assert.Same(slots[2], cards[2].parent);
        Assert.True(begin.enabled);

        // The shooter goes back to the board once it has arrived; the cards below it move up a slot.
        game.Run("wait 1\nclick " + string.Format(Slot, 1));
        Assert.Same(board.m_FrontParentObj.transform, cards[1].parent);
        Assert.Same(slots[0], cards[0].parent);
        Assert.Same(slots[1], cards[2].parent);
        Assert.False(begin.enabled);
    }

    [Fact]
    public void BeginClosesTheSelectionAndTheWarStartsAfterReadyGo()
    {
        using GameSession game = Battle();
        game.Run(Card + "\n" + Card + "\n" + Card + "\n" + Begin + "\nwait 3");
        Assert.Equal(GameUiState.GameUiState_FIGHTE, UIManager.getInstance().m_CurrentUiState);
        Assert.False(SeclectPlantManager.getInstance().m_board.gameObject.activeSelf);
        Assert.True(F_BottonManager.getInstance().m_board.gameObject.activeSelf);
        Assert.True(F_GroudManger.getInstance().m_board.gameObject.activeSelf);
        Assert.True(F_UpManager.getInstance().m_board.m_ReadyGo != null);
        Assert.True(GameData._BeforeStartWar);
        Assert.False(GameData._StartWar);

        game.Run("wait 0.6");
        Assert.True(GameData._StartWar);
        Assert.False(GameData._PlayerPause);
        Assert.True(F_UpManager.getInstance().m_board.m_ReadyGo == null);
        Assert.True(SlotCard(1).m_moveIcon.GetComponent<tk2dUIDragItem>().enabled);
    }

    [Fact]
    public void ProductorAndFighterArePlacedForTheirEnergyOnFreeTilesOnly()
    {
        // From the map, a saved game that crossed level 101 (102 opened): level 102 has a stone tile (row 2, col 9) and a
        // cocoon tile with a pupa in it (row 4, col 8).
        using GameSession game = new GameSession(3);
        PD.m_CrossLevelDic[101] = 3;
        PD.m_CrossLevelDic[102] = 0;
        Save(0);
        game.Run("click IntoSenceOne\nclick Level102\nclick ReadyIntoLevelBoard/BeginButton\nwait 16.5");
        Assert.Equal("Level_102", BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        War(game);
        int energy = PD.m_Energy;
        SeclectPlantItem pot = SlotCard(1);

        // The pot dragged onto row 1, col 2: the finger moves over the tile and is lifted over the field.
        game.Run("down " + string.Format(Slot, 1) + "/moveIcon\nhover " + string.Format(Tile, 1, 2)
            + "\nup AllGround\nrelease " + string.Format(Slot, 1) + "/moveIcon");
        GameObject unit = TileAt(1, 2).PlantObj;
        Assert.Equal("WaterPot(Clone)", unit.name);
        Assert.Equal(9, unit.layer);
        Assert.Equal("PlantRow_1", unit.tag);
        Assert.Equal(energy - pot.m_data.m_Cost, PD.m_Energy);
        Assert.False(pot.m_CdFinish);
        Assert.Null(SeclectPlantManager.getInstance().m_CurrentSeclectObj);

        // The shooter: the pot's tile, the stone and the cocoon refuse it; row 2, col 3 takes it.
        game.Run("wait 0.5\n" + Place(2, 1, 2) + "\ntap GroundManager/Row2/Ground_Stone(Clone)\ntap GroundManager/Row4/Ground_Cocoon(Clone)");
        Assert.Equal(energy - pot.m_data.m_Cost, PD.m_Energy);
        Assert.Same(unit, TileAt(1, 2).PlantObj);
        Assert.Null(TileAt(2, 9).PlantObj);
        Assert.NotNull(TileAt(4, 8).EnemyObj);
        Assert.Null(TileAt(4, 8).PlantObj);
        // The pot's card, cooling down, refuses a press: dragged onto row 2, col 3, it places nothing there.
        string potIcon = string.Format(Slot, 1) + "/moveIcon";
        game.Run("down " + potIcon + "\nhover " + string.Format(Tile, 2, 3) + "\nup AllGround\nrelease " + potIcon);
        Assert.Null(TileAt(2, 3).PlantObj);
        Assert.Equal(energy - pot.m_data.m_Cost, PD.m_Energy);
        game.Run("tap " + string.Format(Tile, 2, 3));
        GameObject fighter = TileAt(2, 3).PlantObj;
        Assert.Equal("BurShooter(Clone)", fighter.name);
        Assert.Equal(10, fighter.layer);
        Assert.Equal(energy - pot.m_data.m_Cost - SlotCard(2).m_data.m_Cost, PD.m_Energy);

        // The pot's card cools down for its PlaceTime before it can be pressed again.
        game.Run("wait 0.5\ndown " + string.Format(Slot, 1) + "/moveIcon");
        Assert.Null(SeclectPlantManager.getInstance().m_CurrentSeclectObj);
        game.Run(Wait(pot.m_data.m_CDTime));
        Assert.True(pot.m_CdFinish);
    }

    [Fact]
    public void PauseHoldsTheBattleUntilContinueAndRestartOrQuitLeaveIt()
    {
        using GameSession game = Battle();
        War(game);
        game.Run(Place(1, 1, 1));
        SeclectPlantItem pot = SlotCard(1);

        game.Run("click F_UpBoard/Pause\nwait 6");
        Assert.True(PauseManager.getInstance().m_board.gameObject.activeSelf);
        Assert.True(GameData._PlayerPause);
        Assert.False(pot.m_CdFinish);  // the card's 5 s cooldown waits

        game.Run("click PauseBoard/ContinueButton\n" + Wait(pot.m_data.m_CDTime + 0.1f));
        Assert.False(PauseManager.getInstance().m_board.gameObject.activeSelf);
        Assert.False(GameData._PlayerPause);
        Assert.True(pot.m_CdFinish);

        // Restart: the battle loads again from its opening.
        game.Run("click F_UpBoard/Pause\nclick PauseBoard/RebeginButton\nwait 1");
        Assert.Equal(4, Application.loadedLevel);
        Assert.False(GameData._StartWar || GameData._PlayerPause);
        Assert.Null(GameObject.Find("WaterPot(Clone)"));
        game.Run("wait 15");
        Assert.Equal(GameUiState.GameUiState_SECLECT, UIManager.getInstance().m_CurrentUiState);

        // Quit: back to the map.
        War(game);
        game.Run("click F_UpBoard/Pause\nclick PauseBoard/QuitButton\nwait 1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(GameData._PlayerPause);
        Assert.NotNull(GameObject.Find("MapBoard"));
    }

    [Fact]
    public void ShovelUprootsAUnitForAnEnergyRefundAndFreesItsTileForTheNext()
    {
        using GameSession game = Battle();
        War(game);
        game.Run(Place(1, 1, 1) + "\nwait 1");
        GameObject pot = TileAt(1, 1).PlantObj;
        Assert.Equal(PlantBase.PLANT_STATE.IDLE, pot.GetComponent<PlantBase>().Plant_State);

        // The shovel dragged onto the pot: half its cost comes back as energy drops, and the tile is free.
        game.Run("down F_BottonBoard/ShovelBoard/moveicon\nup WaterPot(Clone)\nrelease F_BottonBoard/ShovelBoard/moveicon\nwait 0.05");
        Assert.Null(TileAt(1, 1).PlantObj);
        Assert.Equal(CURRENTSECLECT.CURRENTSECLECT_NONE, UIManager.getInstance().m_SeclectType);

        // The shooter put there at once keeps the tile when the pot goes after its refund.
        game.Run(Place(2, 1, 1) + "\nwait 0.5");
        Assert.True(pot == null);
        Assert.Equal("BurShooter(Clone)", TileAt(1, 1).PlantObj.name);
        int refund = (int)(50 * (float)PD.GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL));
        Assert.True(refund > 0);
        Assert.Equal(refund / GlobalData.gEnergyData[0].Value, GameObject.FindGameObjectsWithTag("Energy").Length);
    }

    [Fact]
    public void MagicSugarBoughtWithDiamondsSendsAUnitIntoFrenzy()
    {
        using GameSession game = Battle(diamonds: 10);
        War(game);
        game.Run(Place(1, 1, 1) + "\nwait 0.7");
        PlantBase pot = TileAt(1, 1).PlantObj.GetComponent<PlantBase>();
        Assert.Equal(PlantBase.PLANT_STATE.IDLE, pot.Plant_State);

        game.Run("click F_BottonBoard/SkillBoard/m_SkillAddButton");
        Assert.Equal(10 - StoreData.m_SpecialShopDataList[1].Diamons, PD.m_Diamond);
        Assert.True(SkillBarManager.getInstance().CheckHaveSugar());

        // The sugar dragged onto the pot: the charge is used and the frenzy effect comes up over the pot.
        game.Run("down F_BottonBoard/SkillBoard/moveicon\nup WaterPot(Clone)\nrelease F_BottonBoard/SkillBoard/moveicon\nwait 0.2");
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        Assert.Equal(PlantBase.PLANT_STATE.CRAZY, pot.Plant_State);
        Assert.Equal(ARTOR_STATUS.CRAZY, pot.GetComponent<SpriteInfo>().Artor_Status);
        GameObject effect = GameObject.Find("CrazyEffects(Clone)");
        Assert.Same(pot.gameObject, effect.GetComponent<CrazyEffectController>().Father);

        // CrazyEffects_1 starts the frenzy: WaterPot_crazy pours a full energy each cycle.
        game.Run("wait 0.5");
        Assert.Equal("WaterPot_crazy", pot.animation.playing);
        game.Run("wait 1.5");
        Assert.NotNull(GameObject.Find("Energy(Clone)"));

        // After the unit's CrazyTime, CrazyEffects_3 plays, and ends the frenzy.
        game.Run(Wait(pot.CrazyTime - 1.5f));
        Assert.Equal("CrazyEffects_3", effect.animation.playing);
        game.Run("wait 0.6");
        Assert.True(effect == null);
        Assert.Equal(ARTOR_STATUS.IDLE, pot.GetComponent<SpriteInfo>().Artor_Status);
        Assert.Equal(PlantBase.PLANT_STATE.IDLE, pot.Plant_State);
    }

    [Fact]
    public void SpecialSkillsSpendDiamondsAndFreezePoisonAndBombTheEnemies()
    {
        using GameSession game = Battle(diamonds: 20);
        War(game);
        // Wave 1 comes 11 s into the war, with a fly in row 1 within 5 s.
        game.Run("wait 16");
        EnemyBase first = GameObject.FindGameObjectsWithTag("EnemyRow_1").Single().GetComponent<EnemyBase>();

        game.Run("click F_BottonBoard/SpecialSkillA\nwait 0.1");
        Assert.Equal(20 - StoreData.m_SpecialShopDataList[2].Diamons, PD.m_Diamond);
        Assert.NotNull(GameObject.Find("MagicIce(Clone)"));
        Assert.Equal(EnemyBase.ENEMY_STATE.FREEZE, first.Enemy_State);

        // The skills share an 8 s cooldown, the freeze has its own of 9 s; the poison falls 4.5 s after the click, 20 a
        // second.
        game.Run("wait 8.2\nclick F_BottonBoard/SpecialSkillA");
        Assert.Equal(20 - StoreData.m_SpecialShopDataList[2].Diamons, PD.m_Diamond);
        game.Run("click F_BottonBoard/SpecialSkillB\nwait 4.6");
        Assert.Equal(20 - 10, PD.m_Diamond);
        Assert.True(first.IsPoisoning);
        int hp = first.health.HealthPoint;
        game.Run("wait 1");
        Assert.True(first.health.HealthPoint < hp);

        // The bomb lands 2 s after the click and kills every enemy on the field.
        game.Run("wait 2.7");
        GameObject[] walking = Enumerable.Range(1, 5).SelectMany(r => GameObject.FindGameObjectsWithTag("EnemyRow_" + r)).ToArray();
        Assert.NotEmpty(walking);
        game.Run("click F_BottonBoard/SpecialSkillC\nwait 2.1");
        Assert.Equal(20 - 15, PD.m_Diamond);
        Assert.All(walking, e => Assert.True(e == null || e.GetComponent<Health>().Dead));
    }

    [Fact]
    public void CleanerBoughtForARowIsPlacedInThatRow()
    {
        using GameSession game = Battle(diamonds: 10);
        War(game);
        game.Run("wait 1");  // 1 s into the war the cleaner buttons show for the rows without one
        Assert.All(CleanManager.getInstance().m_board.m_ClearList, b => Assert.True(b.activeSelf));

        game.Run("click F_GroudBoard/CleanBoard/Clean3");
        Assert.Equal(10 - StoreData.m_SpecialShopDataList[0].Diamons, PD.m_Diamond);
        Assert.Equal(PD.m_Diamond, PlayerPrefs.GetInt("m_Diamond"));
        GameObject cart = CartManager.Carts[2];
        Assert.Equal("Cleaner(Clone)", cart.name);
        Assert.Equal(3, cart.GetComponent<Cart_Controller>().Row);
        Assert.Equal(1.35f - 2 * 0.9f, cart.transform.position.y, 3);
        Assert.False(GameObject.Find("F_GroudBoard/CleanBoard").transform.FindChild("Clean3").gameObject.activeSelf);
        Assert.True(CartManager.LoseCarts);  // the other rows still have none
    }

    [Fact]
    public void WithTooFewDiamondsNothingIsBoughtAndTheDiamondShopOpens()
    {
        using GameSession game = Battle(diamonds: 1);
        War(game);
        game.Run("wait 1\nclick F_GroudBoard/CleanBoard/Clean1");
        Assert.True(ShopManager.getInstance().m_board.gameObject.activeSelf);
        game.Run("click F_BottonBoard/SkillBoard/m_SkillAddButton\nclick F_BottonBoard/SpecialSkillA");
        Assert.Equal(1, PD.m_Diamond);
        Assert.Null(CartManager.Carts[0]);
        Assert.False(SkillBarManager.getInstance().CheckHaveSugar());
        Assert.False(GameData.AllFreezeFlag);
    }
}
