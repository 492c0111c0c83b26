/*
 * Drives the map scene (scene 3) by typed clicks in a new GameSession per test and checks the
 * player's gold, diamonds, owned units, strength levels and PlayerPrefs after each step. Because
 * each session clears statics and prefs, values written straight into PlayerData before the first
 * click are what the boards see. Buttons are found by object path, so a path such as Role can be
 * clicked repeatedly and reach a different item each time. The settings test then moves to the
 * battle scene to check that the pause board shares the map board's toggles.
 */
using UnityEngine;
using Xunit;

// The map's shop, strengthen, settings and help boards, driven by the player's clicks. A role item's buy button is
// found as the first one still shown: a bought item hides it.
public class ShopStrengthenJobsTests
{
    const string Role = "RoleItem(Clone)/BugButton";

    [Fact]
    public void ShopBuysGoldRoleItemsAndLeavesRealMoneyUnpaid()
    {
        using GameSession game = new GameSession(3);
        PlayerData pd = PlayerData.getInstance();
        pd.m_Money = 0;
        pd.m_Diamond = 100;
        pd.m_PlantItemList.AddRange(new[] { 15, 16 });  // a saved game owning these two: the next unbought is 17
        // The Money add button opens the gold shop; one gold item turns 10 diamonds into 1000
        // gold, taking the player from 0 gold and 100 diamonds to 1000 and 90.
        game.Run("wait 1\nclick M_UpBoard/Money/AddButton\nclick GoldItem(Clone)/BugButton");
        Assert.True(ShopManager.getInstance().m_board.m_GoldShopOBJ.activeSelf);
        Assert.Equal(1000, pd.m_Money);
        Assert.Equal(90, pd.m_Diamond);

        // 13 with gold (its level 101 is open), 14 through the condition dialog, 17 with diamonds only.
        game.Run("click ShopBoard/IntoRoleShopButton\nclick " + Role + "\nclick " + Role
            + "\nclick ShopBoard/BuyConditionNotEnough/ComplementButton\nclick " + Role);
        // Together the three role buys cost 100 gold (1000 to 900) and 40 diamonds (90 to 50).
        Assert.Equal(900, pd.m_Money);
        Assert.Equal(50, pd.m_Diamond);
        // Subset checks that 13, 14 and 17 are all among the owned units.
        Assert.Subset(new System.Collections.Generic.HashSet<int>(pd.m_PlantItemList), new System.Collections.Generic.HashSet<int> { 13, 14, 17 });
        Assert.Equal(99, pd.m_GuideID);
        // The diamonds and owned units are written to PlayerPrefs at once, not only held in
        // memory.
        Assert.Equal(50, PlayerPrefs.GetInt("m_Diamond"));
        Assert.Contains("17", PlayerPrefs.GetString("m_PlantItemList"));

        game.Run("click M_UpBoard/Diamond/AddButton\nclick DiamondItem(Clone)/BugButton\nwait 1");
        Assert.True(ShopManager.getInstance().m_board.m_DiamondShopOBJ.activeSelf);
        // Tapping a diamond item leaves diamonds at 50: nothing is granted without a real payment.
        Assert.Equal(50, pd.m_Diamond);
    }

    [Fact]
    public void ShopNotEnoughDialogsOpenTheGoldAndDiamondShops()
    {
        using GameSession game = new GameSession(3);
        PlayerData pd = PlayerData.getInstance();
        // 50 gold is too little for role item 13, and 5 diamonds too few for a 10-diamond gold
        // item.
        pd.m_Money = 50;
        pd.m_Diamond = 5;
        ShopBoard shop = ShopManager.getInstance().m_board;
        game.Run("wait 1\nclick M_Board/IntoShopButton\nclick M_Board/IntoShopButton");   // a second touch opens it again
        Assert.True(shop.m_RoleShopOBJ.activeSelf);
        game.Run("click " + Role);
        Assert.True(shop.m_GoldNotEnough.activeSelf);
        Assert.DoesNotContain(13, pd.m_PlantItemList);

        // OK on the gold dialog opens the gold shop; trying a gold item there with 5 diamonds then
        // raises the diamond dialog.
        game.Run("click ShopBoard/GoldNotEnough/OKButton\nclick GoldItem(Clone)/BugButton");
        Assert.False(shop.m_GoldNotEnough.activeSelf);
        Assert.True(shop.m_GoldShopOBJ.activeSelf);
        Assert.True(shop.m_DiamondNotEnough.activeSelf);

        game.Run("click ShopBoard/DiamondNotEnough/OKButton");
        Assert.True(shop.m_DiamondShopOBJ.activeSelf);
        // The refused buys changed neither gold nor diamonds.
        Assert.Equal(50, pd.m_Money);
        Assert.Equal(5, pd.m_Diamond);
    }

    [Fact]
    public void StrengthenLevelsTheCardSlotOpensItsChildrenAndRefusesWhatItMust()
    {
        using GameSession game = new GameSession(3);
        PlayerData pd = PlayerData.getInstance();
        pd.m_Money = 2000;
        StrengthenBoard board = StrengthenManager.getInstance().m_board;
        // The attack item waits for the card slot: its study button does not take the touch.
        game.Run("wait 1\nclick M_Board/IntoStrengthButton\nclick StrengthenBoard/Item2\nclick StrengthenBoard/StudyButton");
        // The attack level is still 0, and the inactive item shows the study touch did nothing.
        Assert.Equal(0, pd.GetStrengthLevel(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK));
        Assert.False(board.m_StrengthItemList[1].GetComponent<StrengthenItem>().m_isActive);

        game.Run("click StrengthenBoard/Item1\nclick StrengthenBoard/StudyButton");
        // The first card slot level costs 100: 2000 becomes 1900, and the level is saved to prefs
        // as well.
        Assert.Equal(1900, pd.m_Money);
        Assert.Equal(1, pd.GetStrengthLevel(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT));
        Assert.Equal(1, PlayerPrefs.GetInt("m_AddCardSlotLevel"));
        // Levelling the card slot activates items 2 and 3 (list indices 1 and 2).
        Assert.True(board.m_StrengthItemList[1].GetComponent<StrengthenItem>().m_isActive);
        Assert.True(board.m_StrengthItemList[2].GetComponent<StrengthenItem>().m_isActive);

        // Four slots now, four units owned: the card slot needs one more unit.
        game.Run("click StrengthenBoard/StudyButton");
        Assert.True(board.m_CountNotEnough.activeSelf);
        Assert.Equal(1, pd.GetStrengthLevel(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT));

        // Attack 500, then its next level (1500) is more than the 1400 left.
        game.Run("click StrengthenBoard/CountNotEnough/CancelButton\nclick StrengthenBoard/Item2\nclick StrengthenBoard/StudyButton\nclick StrengthenBoard/StudyButton");
        // The first attack level cost 500 (1900 to 1400); the second study is refused and the
        // saved gold stays at 1400.
        Assert.Equal(1400, pd.m_Money);
        Assert.Equal(1, pd.GetStrengthLevel(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK));
        Assert.True(board.m_MoneyNotEnough.activeSelf);
        Assert.Equal(1400, PlayerPrefs.GetInt("m_Money"));
    }

    [Fact]
    public void SettingsShowTheUserIdAndTogglesSaveOnBothBoards()
    {
        using GameSession game = new GameSession(3);
        PlayerData pd = PlayerData.getInstance();
        SetGameBoard board = SetGameManager.getInstance().m_board;
        game.Run("wait 1\nclick M_Board/IntoSetGame\nclick SetGameBoard/m_SoundButton\nclick SetGameBoard/m_LifeButton"
            + "\nclick SetGameBoard/CloseButton\nclick M_Board/IntoSetGame");
        // Reopening the board shows the player's id and check marks drawn from the saved state.
        Assert.NotEqual("0", pd.m_Guid);
        Assert.Equal(pd.m_Guid, board.m_UserId.text);
        // Sound and life were switched off and saved as 0, while music stays on; SoundController's
        // flag follows the sound toggle.
        Assert.Equal(0, PlayerPrefs.GetInt("m_SoundOpen"));
        Assert.Equal(0, PlayerPrefs.GetInt("m_LifeOpen"));
        Assert.Equal(1, pd.m_MusicOpen);
        Assert.True(SoundController.NoSound);
        // Sound's check mark is hidden and effects' is shown, so only the touched toggle changed.
        Assert.False(board.m_SoundButton.m_CheckObj.activeSelf);
        Assert.True(board.m_EffectButton.m_CheckObj.activeSelf);

        // The battle's pause board: the same settings, its music toggle.
        const string card = "\nclick SeclectPlantBoard/m_FrontParentObj/Basefrontobj(Clone)";
        // The battle opens after three cards are picked and the begin button is pressed, as in the
        // battle tests; the pause board is opened four seconds later.
        game.Run("scene 4\nwait 16" + card + card + card
            + "\nclick SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 4\nclick F_UpBoard/Pause\nclick PauseBoard/m_MusicButton");
        PauseBoard pause = PauseManager.getInstance().m_board;
        // The pause board's sound check mark is already off, carried over from the map board.
        Assert.False(pause.m_SoundButton.GetComponent<ClickBoxComponent>().m_CheckObj.activeSelf);
        // Music switched off on the pause board is saved to prefs and silences SoundController's
        // music.
        Assert.Equal(0, pd.m_MusicOpen);
        Assert.Equal(0, PlayerPrefs.GetInt("m_MusicOpen"));
        Assert.True(SoundController.NoMusic);
    }

    [Fact]
    public void HelpBoardsShowHelpMonstersAndDefenderDetails()
    {
        using GameSession game = new GameSession(3);
        ReminderBoard board = ReminderManager.getInstance().m_board;
        game.Run("wait 1\nclick M_Board/IntoHelp");
        // The help board opens on its help page with the monster page hidden.
        Assert.True(board.m_HelpPartObj.activeSelf);
        Assert.False(board.m_MonsterPartObj.activeSelf);

        game.Run("click ReminderBoard/IntoMonsterButton");
        Assert.True(board.m_MonsterPartObj.activeSelf);
        Assert.False(board.m_HelpPartObj.activeSelf);
        // The monster page shows the first monster of the help data by default.
        Assert.Equal(HelpData.m_MonsterHelpList[0].m_MonsterName, GameObject.Find("MonsterPart/CurrentMonsterLabel").GetComponent<tk2dTextMesh>().text);

        // The second defender of the first row. Rows of three; a defender not owned yet is greyed out.
        game.Run("click ReminderBoard/IntoProtecterButton\nclick PlantItem(Clone)/m_Plant2");
        Assert.True(board.m_ProtecterPartObj.activeSelf);
        Assert.Equal(HelpData.m_PlantHelpList[1].m_PlantName, GameObject.Find("ProtecterPart/CurrentFightLabel").GetComponent<tk2dTextMesh>().text);
        tk2dUILayoutContainer rows = GameObject.Find("PlantScrollableArea").GetComponent<tk2dUIScrollableArea>().ContentLayoutContainer;
        // Rows are the defender count divided by three, rounded up: 7 defenders give (7 + 2) / 3 =
        // 3 rows.
        Assert.Equal((HelpData.m_PlantHelpList.Count + 2) / 3, rows.ItemCount);
        // The first row's first defender is owned and shown normally; the second row's second is
        // not owned, so its greyed cover is active.
        ReminderPlant owned = rows.layoutItems[0].layout.GetComponent<ReminderPlantItem>().m_Plant1;
        ReminderPlant locked = rows.layoutItems[1].layout.GetComponent<ReminderPlantItem>().m_Plant2;
        Assert.Contains(owned.m_data.m_ID, PlayerData.getInstance().m_PlantItemList);
        Assert.DoesNotContain(locked.m_data.m_ID, PlayerData.getInstance().m_PlantItemList);
        Assert.False(owned.m_Unenable.activeSelf);
        Assert.True(locked.m_Unenable.activeSelf);

        game.Run("click ReminderBoard/CloseButton");
        // Closing hides the whole reminder board.
        Assert.False(board.gameObject.activeSelf);
    }
}
