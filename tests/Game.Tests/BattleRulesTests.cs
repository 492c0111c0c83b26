using UnityEngine;
using Xunit;

/// <summary>
/// The rules the battle rests on, through the game's classes: a burger shooter placed from its card on row 1, col 2
/// of the first level's battle, before the first wave comes (and the pot, where a case needs it); and the chips a won
/// level drops.
/// </summary>
public class BattleRulesTests
{
    static GroundClipController Tile() =>
        GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[0].GetComponent<GroundRowController>().GroundRow[1].GetComponent<GroundClipController>();

    static GameSession Battle(out F_BurShooter_Controller shooter)
    {
        GameSession game = new GameSession(4);
        PlayerData.getInstance().m_GuideID = 99;
        const string Card = "click SeclectPlantBoard/m_FrontParentObj/Basefrontobj(Clone)\n";
        game.Run("wait 16\n" + Card + Card + Card + "click SeclectPlantBoard/Anchor (MiddleCenter)/BeginButton\nwait 4\n"
            + "click m_BaseSlot(Clone)#2/Basefrontobj(Clone)/moveIcon\ntap GroundManager/Row1/Ground_Normal(Clone)#2\nwait 1");
        shooter = Tile().PlantObj.GetComponent<F_BurShooter_Controller>();
        Assert.Equal(FighterBase.FIGHTER_STATE.IDLE, shooter.Fighter_State);
        return game;
    }

    [Fact]
    public void DamageToZeroKillsTheUnitAlsoInFrenzyAndFreesItsTile()
    {
        using GameSession game = Battle(out F_BurShooter_Controller f);
        GameObject unit = f.gameObject;

        unit.GetComponent<Damage>().DoDamage(f.health.HealthPoint - 1);
        game.Run("wait 0.1");
        Assert.True(unit != null);

        unit.GetComponent<Damage>().DoDamage(1);
        game.Run("wait 0.1");
        Assert.True(unit == null);
        Assert.Null(Tile().PlantObj);

        // The pot on row 2, col 1, in frenzy from a sugar bought with diamonds: its frenzy does not keep it alive.
        PlayerData.getInstance().m_Diamond = 10;
        game.Run("click m_BaseSlot(Clone)#1/Basefrontobj(Clone)/moveIcon\ntap GroundManager/Row2/Ground_Normal(Clone)#1\nwait 1\n"
            + "click F_BottonBoard/SkillBoard/m_SkillAddButton\ndown F_BottonBoard/SkillBoard/moveicon\nup WaterPot(Clone)\n"
            + "release F_BottonBoard/SkillBoard/moveicon\nwait 1");
        PlantBase pot = GameObject.Find("WaterPot(Clone)").GetComponent<PlantBase>();
        Assert.Equal(PlantBase.PLANT_STATE.CRAZY, pot.Plant_State);
        pot.GetComponent<Damage>().DoDamage(pot.health.HealthPoint);
        game.Run("wait 0.1");
        Assert.True(pot == null);
    }

    [Fact]
    public void ShovelUprootRefundsTheCostAsEnergyAndFreesTheTile()
    {
        using GameSession game = Battle(out F_BurShooter_Controller f);
        int before = GameObject.FindGameObjectsWithTag("Energy").Length;

        UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_SHOVEL;
        game.Run("tap BurShooter(Clone)\nwait 1");

        Assert.True(f == null);
        Assert.Null(Tile().PlantObj);
        int refund = (int)(100 * (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL));
        Assert.True(refund > 0);
        Assert.Equal(refund / GlobalData.gEnergyData[0].Value, GameObject.FindGameObjectsWithTag("Energy").Length - before);
    }

    [Fact]
    public void AWinsChipDropFollowsTheWeightsOfItsStarTier()
    {
        using GameSession game = new GameSession(4);
        // Level 102 won again with three stars: its third tier drops 3 chips (weight 6) or 5 (weight 1).
        ReadyIntoLevelManager.getInstance().m_CurrentID = 102;
        PlayerData.getInstance().m_CrossLevelDic[102] = 3;
        ResultBoard board = ResultManager.getInstance().m_Board;
        int fives = 0;
        for (int i = 0; i < 70; i++)
        {
            board.ShowWinBoard(3);
            if (board.m_itemNumLabel4.text == "X5") fives++;
        }
        Assert.InRange(fives, 4, 20);
    }
}
