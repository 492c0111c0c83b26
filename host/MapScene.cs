// Scene 3: the map. InitMainBoard (the first script) loads the game data and opens the map region
// of the next level; the boards register with their managers in Awake and hide until opened.
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

static class MapScene
{
    static readonly string[] Regions = { "OneSence", "TwoSence", "ThreeSence" };

    public static void Build()
    {
        Scene.Common();
        Scene.S<AppQuit>(Scene.Plain("AppQuit"));
        // InitMainBoard's Awake makes StrengthenManager, which finds StudyButton.
        Scene.S<StrengthenButton>("StrengthenBoard/StudyButton");
        InitMainBoard init = Scene.S<InitMainBoard>(Scene.Plain("InitMainBoard"));
        Scene.Name(init.m_sence1, "IntoSenceOne");
        Scene.Name(init.m_sence2, "IntoSenceTwo");
        Scene.Name(init.m_sence3, "IntoSenceThree");

        // The map: one item a level of the map data (loaded by InitMainBoard's Awake), in the
        // draggable layout of its region (the hundreds digit of its id).
        MapBoard map = Scene.S<MapBoard>("MapBoard");
        map.m_LevelObjList = MapLevelData.m_MapLevelDataDic.Keys.OrderBy(id => id).Select(id =>
        {
            MapLevelItem item = Scene.S<MapLevelItem>("MapBoard/Mad Level Root(" + Regions[id / 100 - 1] + ")/Camera 2D/Panel/freeLayout/Draggable/Level" + id);
            item.m_ID = id;
            return item.gameObject;
        }).ToList();

        Scene.S<M_UpBoard>("M_UpBoard");
        Scene.S<M_UpButton>("M_UpBoard/Money/AddButton");
        Scene.S<M_UpButton>("M_UpBoard/Diamond/AddButton");
        foreach (string name in new[] { "IntoStrengthButton", "IntoShopButton", "IntoNoticeButton", "IntoSignRewardButton", "IntoSetGame", "IntoHelp", "ReturnButton", "IntoNewPlayerCardButton", "IntoGambleButton" })
            Scene.S<M_BoardButton>("M_Board/" + name);
        Scene.S<FlashButton>("M_Board/IntoStrengthButton/Flash");
        Scene.S<EndlessButton>("M_Board/EndlessButton");

        // Strengthen: one item a row of the strengthen table (loaded with StrengthenManager).
        List<StrengthenItem> items = Scene.Row<StrengthenItem>("StrengthenBoard/Item", StrengthData.m_StrengthList.Count);
        StrengthenBoard strengthen = Scene.S<StrengthenBoard>("StrengthenBoard");
        strengthen.m_StrengthItemList = Scene.Objects(items);
        Scene.Name(strengthen.m_MoneyNotEnough, "GoldNotEnough");
        Scene.Name(strengthen.m_CountNotEnough, "CountNotEnough");
        Scene.S<StrengthenButton>("StrengthenBoard/ClostButton");
        Buttons<ShopButton>("StrengthenBoard/GoldNotEnough/", "CancelButton", "OKButton");
        Buttons<ShopButton>("StrengthenBoard/CountNotEnough/", "CancelButton", "OKButton");

        Shop();

        Scene.S<NoticeBoard>("NoticeBoard");
        Scene.S<NoticeButton>("NoticeBoard/OKButton");

        // Login reward: one item a day of the reward table, numbered from 1 as the server counts.
        LoginRewardBoard login = Scene.S<LoginRewardBoard>("LoginRewardBoard");
        login.m_LoginRewardItemList = Scene.Row<LoginRewardItem>("LoginRewardBoard/Day", LoginRewardInformation.LoginRewardList.Count, (day, i) => day.m_Index = i + 1);
        Buttons<LoginRewardButton>("LoginRewardBoard/", "GetRewardButton", "CloseButton");
        Scene.Name(login.m_GeteD, "GetedBoard", "tk2dCamera/Anchor (MiddleCenter)").SetActive(false);
        Scene.S<LoginRewardGetedButton>(login.m_GeteD);

        NewPlayerBoard card = Scene.S<NewPlayerBoard>("NewPlayerBoard");
        Scene.S<NewPlayerItem>(card.m_baseObj.gameObject);
        card.m_ResultBoard.SetActive(false);
        Buttons<NewPlayerButton>("NewPlayerBoard/", "CloseButton", "GetRewardButton");
        Scene.S<NewPlayerButton>("NewPlayerBoard/m_ResultBoard/OKButton");

        Gamble();

        SetGameBoard set = Scene.S<SetGameBoard>("SetGameBoard");
        Toggles(set.m_MusieButton.gameObject, set.m_SoundButton.gameObject, set.m_LifeButton.gameObject, set.m_EffectButton.gameObject);
        Scene.S<SetGameButton>("SetGameBoard/CloseButton");

        Scene.S<ReminderBoard>("ReminderBoard");
        // One highlight a list, shared by its items (the templates point outside themselves).
        ReminderMonsterItem monster = Scene.S<ReminderMonsterItem>("ReminderBoard/MonsterPart/MonsterItem");
        monster.m_Halo = Scene.Use(monster.m_Halo, Scene.P("ReminderBoard/MonsterPart/Halo"));
        ReminderPlantItem row = Scene.S<ReminderPlantItem>("ReminderBoard/ProtecterPart/PlantItem");
        foreach (ReminderPlant plant in new[] { row.m_Plant1, row.m_Plant2, row.m_Plant3 })
            plant.m_PlantHalo = Scene.Use(plant.m_PlantHalo, Scene.P("ReminderBoard/ProtecterPart/Halo"));
        Buttons<ReminderButton>("ReminderBoard/", "IntoHelpButton", "IntoMonsterButton", "IntoProtecterButton", "CloseButton");

        Scene.S<ReadyIntoLevelBoard>("ReadyIntoLevelBoard");
        Buttons<ReadyIntoLevelButton>("ReadyIntoLevelBoard/", "BeginButton", "CloseButton");
        foreach (string name in new[] { "item1", "item2", "item3", "item4" })
        {
            ReadyIntoLevelItemButton item = Scene.S<ReadyIntoLevelItemButton>("ReadyIntoLevelBoard/RewardList/" + name);
            item.m_TipsObj.SetActive(false);
            Scene.SendsOnRealse(item.gameObject);
        }

        Scene.S<NetErrorBoard>("NetErrorBoard");
        Scene.S<NetErrorButton>("NetErrorBoard/OKButton");

        Scene.S<CreatePlayerBoard>("CreatePlayerBoard");
        Buttons<CreatePlayerButton>("CreatePlayerBoard/", "OKButton", "CloseButton");
        Scene.S<CreatePlayerItem>("CreatePlayerBoard/Item1");

        // The guide's map steps 14 to 21.
        Guide(14, 15, 16, 17, 18, 19, 20, 21);
    }

    static void Buttons<T>(string prefix, params string[] names) where T : Component
    {
        foreach (string name in names) Scene.S<T>(prefix + name);
    }

    /// <summary>The four setting toggles (settings and pause boards): music, sound, life bar, effects.</summary>
    public static void Toggles(params GameObject[] boxes)
    {
        for (int i = 0; i < boxes.Length; i++) boxes[i].GetComponent<ClickBoxComponent>().m_Type = (ClickBoxComponent.CLICKBOX_TYPE)i;
    }

    /// <summary>The guide board with its steps, in list order.</summary>
    public static void Guide(params int[] steps)
    {
        Scene.S<GuideBoard>("GuideBoard", b => b.m_GuideObjList = steps.Select(step =>
        {
            GuideObjItem item = Scene.S<GuideObjItem>("GuideBoard/Guide" + step);
            item.m_Index = step;
            return item.gameObject;
        }).ToList());
    }

    /// <summary>The shop (in the map and the battle), with its item templates.</summary>
    public static void Shop()
    {
        Scene.S<ShopNormalItem>("ShopBoard/GoldItem");
        Scene.S<ShopNormalItem>("ShopBoard/DiamondItem");
        Scene.S<ShopRoleItem>("ShopBoard/RoleItem");
        // Each template's buy button sends BuySelf to its item (the button's message target).
        foreach (string item in new[] { "GoldItem", "DiamondItem", "RoleItem" })
        {
            tk2dUIItem buy = Scene.S<tk2dUIItem>("ShopBoard/" + item + "/BugButton");
            buy.sendMessageTarget = Scene.Use(buy.sendMessageTarget, Scene.P("ShopBoard/" + item));
            buy.SendMessageOnClickMethodName = "BuySelf";
        }
        // The role list's content object, by the name the guide's step 15 finds the first role item under.
        Scene.Name(Scene.S<tk2dUIScrollableArea>("ShopBoard/RoleShop/RoleShopScrollableArea").ContentLayoutContainer, "Contect");
        ShopBoard shop = Scene.S<ShopBoard>("ShopBoard");
        Scene.Name(shop.m_BuySuc, "BuySucBoard").SetActive(false);
        Scene.S<BuySucBoard>(shop.m_BuySuc);
        Buttons<ShopButton>("ShopBoard/", "CloseButton", "IntoGoldShopButton", "IntoDiamondShopButton", "IntoRoleShopButton");
        Buttons<ShopButton>("ShopBoard/GoldNotEnough/", "CancelButton", "OKButton");
        Buttons<ShopButton>("ShopBoard/DiamondNotEnough/", "CancelButton", "OKButton");
        Buttons<ShopButton>("ShopBoard/BuyConditionNotEnough/", "CancelButton", "ComplementButton");
    }

    /// <summary>The fruit machine: the 24-slot ring with the fruit ids of the gamble table, in
    /// ring order, and the 8 bet buttons of fruits 1 to 8.</summary>
    static void Gamble()
    {
        XmlDocument table = new XmlDocument();
        table.LoadXml(((TextAsset)Resources.Load("Config/Gamble")).text);
        XmlNodeList fruits = table.SelectNodes("//Item");
        const string main = "GambleBoard/m_MainGambleObj/";
        List<GambleItem> ring = Scene.Row<GambleItem>(main + "Item", 24, (item, i) => item.m_ItemId = int.Parse(fruits[i].Attributes["ID"].Value));
        List<GambleBetButton> bets = Scene.Row<GambleBetButton>(main + "Bet", 8, (bet, i) => { bet.m_Index = i; bet.m_id = i + 1; });
        Buttons<GambleButton>(main, "BeginGambleButton", "RetrunButton", "SeclectBigButton", "SeclectSmallButton", "DoubleButton", "HalfButton", "AllAddOneButton", "ModButton", "HelpButton");
        Scene.S<GambleBoard>("GambleBoard", b =>
        {
            b.m_GambleItemList = ring;
            b.m_BetLabelList = bets.ConvertAll(bet => Scene.P(main + bet.name + "/MultipleLabel").GetComponent<tk2dTextMesh>());
            Scene.Name(b.m_MainGambleObj, "GambleMainBoard");
            Scene.Name(b.m_MoneyNotEnough, "GoldNotEnough", "GambleBoard/GambleMainBoard");
            Scene.Name(b.m_DiamondNotEnough, "DiamondNotEnough", "GambleBoard/GambleMainBoard");
            b.m_SounderManager = Scene.Use(b.m_SounderManager, GameObject.Find("SoundManager").GetComponent<SoundController>());
        });
        Scene.S<GambleButton>("GambleBoard/m_HelpBoard/HelpOkButton");
        Buttons<ShopButton>("GambleBoard/GambleMainBoard/GoldNotEnough/", "CancelButton", "OKButton");
        Buttons<ShopButton>("GambleBoard/GambleMainBoard/DiamondNotEnough/", "CancelButton", "OKButton");

        Scene.S<GambleChooseModBoard>("GambleChooseModBoard");
        Buttons<GambleModButton>("GambleChooseModBoard/", "MoneyMod", "DiamondMod");
    }
}
