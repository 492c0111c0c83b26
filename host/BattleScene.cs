// Scene 4: the battle of the level that UIManager.m_CurrentLevelName names (the first level when
// the scene is started directly). InitGame (the first script) loads the tables, the level and the
// player; SceneManager runs the opening: the camera pans over the enemies, then the plant
// selection board opens.
using System;
using System.Linq;
using UnityEngine;

static class BattleScene
{
    public static void Build()
    {
        Scene.Common();
        // Started directly, not from the map: the store, strengthen and level tables that the map loads, and the map
        // id of the first level, which the map's level board sets.
        if (StoreData.m_SpecialShopDataList.Count == 0) BuildStoreConfiguiations.getInstance().GetStoreConfigurations();
        if (StrengthData.m_StrengthList.Count == 0) BuildStrengthConfigurations.getInstance().GetStrengthConfigurations();
        if (MapLevelData.m_MapLevelDataDic.Count == 0)
        {
            BuildMapLevelDataConfigurations.getInstance().GetMapLevelDataConfigurations();
            ReadyIntoLevelManager.getInstance().m_CurrentID = 101;
        }
        Scene.S<InitGame>(Scene.Plain("InitGame"));
        Scene.S<AppQuit>(Scene.Plain("AppQuit"));

        // The field: the five rows of ground, plants and enemies, numbered from 1.
        Scene.S<GroundController>(Scene.Plain("GroundManager")).RowManager = Rows<GroundRowController>("GroundManager", (row, i) => row.RowNo = i + 1);
        Scene.S<PlantController>(Scene.Plain("PlantManager")).RowManager = Rows<PlantRowController>("PlantManager");
        Scene.S<EnemyController>(Scene.Plain("EnemyManager")).RowManager = Rows<EnemyRowController>("EnemyManager");
        Scene.S<WaveContorller>(Scene.Plain("WaveManager"));
        Scene.S<CartManager>(Scene.Plain("CartManager"));
        Scene.S<SceneEnergyController>(Scene.Plain("EnergyManager/EnergyPoint").transform.parent.gameObject);
        Scene.S<LineManager>(Scene.Plain("LineManager"));
        Scene.S<AllGroundController>(Scene.Plain("AllGround"));
        foreach (string name in new[] { "SunBox", "GoldsBox", "SugarBox", "JumpTrans", "TransObj/ShowEnemys" })
            Scene.Plain(name);
        // The field's edges (the melon's knives turn there, an ejection stops at the right one): above row 1, below
        // row 5, left of column 1, right of column 10.
        foreach (var (name, x, y) in new[] { ("Up", 0f, 1.8f), ("Bottom", 0f, -2.7f), ("Left", -3.3f, 0f), ("Right", 6.15f, 0f) })
            Scene.Plain("TransObj/GroundBound/" + name).transform.position = new Vector3(x, y, 0f);
        // The enemies of the preview stand right of the field, where the opening's camera pans.
        GameObject.Find("TransObj/ShowEnemys").transform.position = new Vector3(8.5f, -0.5f, 0f);
        // The goal at the left end of the lanes: a trigger over the five rows.
        GameObject door = Scene.Plain("Door");
        door.transform.position = new Vector3(-4f, -0.75f, 0f);
        BoxCollider goal = Scene.S<BoxCollider>(door);
        goal.isTrigger = true;
        goal.size = new Vector3(1f, 5f, 1f);
        Scene.S<DoorController>(door);
        Scene.S<SceneManager>(Scene.Plain("SceneManager"));
        Scene.S<PlaceOnGround>("SceneManager");
        Scene.S<GameData>(Scene.Plain("GameData"));

        Scene.S<UIClient>(Scene.Plain("UIClient"));
        Scene.S<MoveTools>("UIClient/moveTools");

        // The card slots (a plain template, so a slot has no card until one is put in it).
        Scenes.Create("m_BaseSlot", null, Scene.P("F_LeftBoard").transform);
        F_LeftBoard left = Scene.S<F_LeftBoard>("F_LeftBoard");
        left.m_MoveTools = Scene.Use(left.m_MoveTools, Scene.P("UIClient/moveTools"));

        // The selection board: the front and back card templates that Init copies for each unit.
        SeclectPlantBoard select = Scene.S<SeclectPlantBoard>("SeclectPlantBoard");
        Scene.P("SeclectPlantBoard/Anchor (MiddleCenter)/Contect");
        GameObject front = Scene.Name(select.m_baseFrontObj, "Basefrontobj");
        SeclectPlantItem card = Scene.S<SeclectPlantItem>(front);
        card.m_myParent = Scene.Use(card.m_myParent, select.m_FrontParentObj);
        Scene.Name(card.m_moveIcon, "moveIcon");
        MovePlantIcon drag = Scene.S<MovePlantIcon>(card.m_moveIcon);
        drag.m_selectitem = Scene.Use(drag.m_selectitem, front);
        Scene.S<SeclectPlantItem>(select.m_baseBackObj);
        Scene.Name(select.m_BeginButton, "BeginButton", "SeclectPlantBoard/Anchor (MiddleCenter)");
        Scene.S<SeclectPlantButton>(select.m_BeginButton).GetComponent<BoxCollider>().enabled = false;

        Scene.S<F_UpBoard>("F_UpBoard");
        Scene.S<F_UpButton>("F_UpBoard/Money/AddButton");
        Scene.S<F_UpButton>("F_UpBoard/Diamond/AddButton");
        Scene.S<PauseButton>("F_UpBoard/Pause");
        Scene.S<SpeedButton>("F_UpBoard/SpeedButton");

        // The bottom bar: the special skills, the shovel and the magic sugar (the skill icon and
        // the bar of charges on one board).
        Scene.S<F_BottonBoard>("F_BottonBoard");
        foreach (string name in new[] { "SpecialSkillA", "SpecialSkillB", "SpecialSkillC" })
        {
            Scene.S<SpecialSKillButton>("F_BottonBoard/" + name);
            Scene.S<F_DownButton>("F_BottonBoard/" + name);
        }
        Scene.S<MoveShovelIcon>("F_BottonBoard/ShovelBoard/moveicon");
        Scene.S<ShovelBoard>("F_BottonBoard/ShovelBoard");
        Scene.S<MoveSkillIcon>("F_BottonBoard/SkillBoard/moveicon");
        Scene.S<SkillBoard>("F_BottonBoard/SkillBoard");
        Scene.S<SkillBarBoard>("F_BottonBoard/SkillBoard");

        // The cleaner buttons of the five rows.
        Scene.S<F_GroudBoard>("F_GroudBoard");
        Scene.S<CleanBoard>("F_GroudBoard/CleanBoard", b => b.m_ClearList = Scene.Objects(Scene.Row<CleanButton>("F_GroudBoard/CleanBoard/Clean", 5)));

        PauseBoard pause = Scene.S<PauseBoard>("PauseBoard");
        MapScene.Toggles(pause.m_MusicButton, pause.m_SoundButton, pause.m_LefeButton, pause.m_EffectButton);
        foreach (string name in new[] { "ContinueButton", "QuitButton", "RebeginButton" })
            Scene.S<PauseButton>("PauseBoard/" + name);

        ResultBoard result = Scene.S<ResultBoard>("ResultBoard");
        Scene.S<WinParticleConterl>(result.m_WinParticleSys);
        foreach (GameObject star in new[] { result.m_Star1, result.m_Star2, result.m_Star3 })
            Scene.S<ResultStar>(star);
        foreach (tk2dSprite item in new[] { result.m_item1, result.m_item2, result.m_item3, result.m_item4 })
            Scene.SendsOnRealse(Scene.S<ResultItemButton>(item.gameObject).gameObject);
        Scene.S<ResultButton>("ResultBoard/ReturnMapButton");
        Scene.S<ResultButton>("ResultBoard/ReBeginButton");

        // The guide's battle steps 0 to 13, then the skill step 22.
        MapScene.Guide(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 22);
        MapScene.Shop();
    }

    static GameObject[] Rows<T>(string manager, Action<T, int> set = null) where T : Component
    {
        return Scene.Row<T>(manager + "/Row", 5, set).Select(row => row.gameObject).ToArray();
    }
}
